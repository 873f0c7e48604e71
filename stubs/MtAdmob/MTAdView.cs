// Stand-in for Plugin.MtAdmob's MTAdView. There is no ad network here: it never shows an ad,
// and once its page has appeared it raises AdsFailedToLoad on the main thread.
using System;
using Xamarin.Forms;

namespace MarcTron.Plugin.Controls
{
    public class MTAdView : View
    {
        public static readonly BindableProperty AdsIdProperty =
            BindableProperty.Create(nameof(AdsId), typeof(string), typeof(MTAdView));

        public string AdsId
        {
            get => (string)GetValue(AdsIdProperty);
            set => SetValue(AdsIdProperty, value);
        }

        public event EventHandler AdsClosed;
        public event EventHandler AdsFailedToLoad;

        Page _Pagina;
        Element _Topo;

        protected override void OnParentSet()
        {
            base.OnParentSet();
            fProcurarPagina();
        }

        // The page may not hold the view's layout yet: the search goes on as the top ancestor
        // gets its parent.
        void fProcurarPagina()
        {
            if (_Pagina != null) return;
            Element _e = this;
            while (_e.Parent != null && !(_e is Page)) _e = _e.Parent;
            if (_Topo != null) _Topo.PropertyChanged -= fTopoMudou;
            _Topo = null;
            if (_e is Page _p)
            {
                _Pagina = _p;
                _Pagina.Appearing += fPaginaApareceu;
            }
            else
            {
                _Topo = _e;
                _Topo.PropertyChanged += fTopoMudou;
            }
        }

        void fTopoMudou(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Parent)) fProcurarPagina();
        }

        void fPaginaApareceu(object sender, EventArgs e)
        {
            _Pagina.Appearing -= fPaginaApareceu;
            Device.BeginInvokeOnMainThread(() => AdsFailedToLoad?.Invoke(this, EventArgs.Empty));
        }
    }
}
