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

        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (_Pagina != null) return;
            Element _e = Parent;
            while (_e != null && !(_e is Page)) _e = _e.Parent;
            _Pagina = _e as Page;
            if (_Pagina != null) _Pagina.Appearing += fPaginaApareceu;
        }

        void fPaginaApareceu(object sender, EventArgs e)
        {
            _Pagina.Appearing -= fPaginaApareceu;
            Device.BeginInvokeOnMainThread(() => AdsFailedToLoad?.Invoke(this, EventArgs.Empty));
        }
    }
}
