using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using SELRIVIA.Droid;
using SELRIVIA.Webservice;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SELRIVIA.Tests
{
    [CollectionDefinition("App")]
    public class AppColecao : ICollectionFixture<AppFixture> { }

    // The web service stand-in on a free port of this machine, the app pointed at it, and the
    // Forms platform stand-in the start command runs on; the app is driven through its text screen.
    public class AppFixture : IDisposable
    {
        static readonly List<string> _Alertas = new List<string>();
        readonly WebApplication _Servidor;

        public AppFixture()
        {
            _Servidor = Servidor.Criar(new[] { "--urls", "http://127.0.0.1:0" });
            _Servidor.StartAsync().Wait();
            App._WebService = _Servidor.Urls.First();
            EcraTexto.Iniciar();
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (p, a) =>
            {
                lock (_Alertas) _Alertas.Add(a.Title + ": " + a.Message);
            });
        }

        public void Dispose() => _Servidor.StopAsync().Wait();

        // The alerts shown since the last Iniciar or Comando.
        public static IReadOnlyList<string> Alertas { get { lock (_Alertas) return _Alertas.ToList(); } }

        public static void Executar(Action a) => EcraTexto.NaLinha(a);

        public static T Executar<T>(Func<T> f) => EcraTexto.NaLinha(f);

        // Starts the app through MainActivity, as the start command does; gives the first screen.
        public static string Iniciar()
        {
            lock (_Alertas) _Alertas.Clear();
            Lancador.Arrancar(typeof(MainActivity).Assembly);
            return Ecra();
        }

        public static string Ecra() => EcraTexto.Desenhar();

        // The elements of type T on the page now shown, in tree order.
        public static List<T> Elementos<T>() where T : Element => Executar(() =>
        {
            var _Lista = new List<T>();
            void Visitar(Element e)
            {
                if (e is T t) _Lista.Add(t);
                foreach (Element f in ((IElementController)e).LogicalChildren) Visitar(f);
            }
            Visitar(Shell.Current.CurrentPage);
            return _Lista;
        });

        // What the web service stand-in answers on that path, as the app reads it.
        public static T Servico<T>(string _Path) => JsonConvert.DeserializeObject<T>(
            new HttpClient().GetStringAsync(App.fUrl("https://webservice1.example" + _Path)).Result);

        // Presses the button of that x:Name (or toolbar item "tN") while the app's server takes
        // connections and never answers, as on a slow network; gives the screen drawn meanwhile,
        // then lets those fetches fail and waits for the app to settle.
        public static string Lento(string _Botao)
        {
            var _Escuta = new TcpListener(IPAddress.Loopback, 0);
            string _Servidor = App._WebService;
            TimeSpan _Limite = EcraTexto.Limite;
            _Escuta.Start();
            App._WebService = "http://" + _Escuta.LocalEndpoint;
            EcraTexto.Limite = TimeSpan.FromSeconds(3);
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    var p = Shell.Current.CurrentPage;
                    if (_Botao.StartsWith("t")) ((IMenuItemController)p.ToolbarItems[int.Parse(_Botao.Substring(1)) - 1]).Activate();
                    else ((IButtonController)p.FindByName<Button>(_Botao)).SendClicked();
                });
                return Ecra();
            }
            finally
            {
                App._WebService = _Servidor;
                _Escuta.Stop();
                EcraTexto.Limite = _Limite;
                Ecra();
            }
        }

        public static string Comando(string c)
        {
            lock (_Alertas) _Alertas.Clear();
            string _Erro = EcraTexto.Executar(c);
            return (_Erro == null ? "" : _Erro + "\n") + Ecra();
        }
    }
}
