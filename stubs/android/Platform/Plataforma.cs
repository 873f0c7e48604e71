// Stand-in for what Xamarin.Forms' Android platform sets up in Forms.Init: the main thread,
// Device.PlatformServices and Device.Info, the system resources, and the answers to the pages'
// alert and action-sheet messages (a phone shows a dialog; here the text screen tells them).
// A page shown by a phone's renderer is "platform enabled", which lets it send those messages;
// here each page becomes so when it joins the application.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static class Plataforma
    {
        static readonly object trinco = new object();
        static readonly List<string> avisos = new List<string>();
        static bool iniciada;
        // MessagingCenter holds its subscribers weakly: this one lives as long as the platform.
        static readonly object Assinante = new object();

        // The app's main thread, there before any activity, as on Android.
        public static LinhaPrincipal Linha { get; } = new LinhaPrincipal();

        // The action sheet waiting for the user's choice (the next typed line), if any.
        internal static ActionSheetArguments FolhaAberta { get; private set; }

        // Installs the platform once; later calls do nothing.
        public static void Iniciar()
        {
            lock (trinco)
            {
                if (iniciada)
                    return;
                iniciada = true;
            }
            Device.PlatformServices = new ServicosPlataforma(Linha);
            Device.Info = new InfoDispositivo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, RecursosSistema>();
            Linha.Excecao += e => Avisar("! exception: " + e.GetType().Name + ": " + e.Message);
            Essentials.Browser.Aberto += (uri, modo) => Avisar("(browser) opened " + uri + " [" + modo + "]");

            MessagingCenter.Subscribe<Page, AlertArguments>(Assinante, Page.AlertSignalName, (pagina, alerta) =>
            {
                string botoes = alerta.Accept == null ? "[" + alerta.Cancel + "]" : "[" + alerta.Accept + "]" + (alerta.Cancel == null ? "" : " [" + alerta.Cancel + "]");
                string resposta = alerta.Accept ?? alerta.Cancel;
                Avisar("(alert) " + alerta.Title + ": " + alerta.Message + " " + botoes + " -> " + resposta);
                // Answered as a user's tap on its accept button (or on cancel when it has only that).
                Linha.Enfileirar(() => alerta.SetResult(alerta.Accept != null));
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Assinante, Page.ActionSheetSignalName, (pagina, folha) =>
            {
                var linhas = new List<string> { "(action sheet) " + folha.Title };
                int n = 1;
                foreach (string botao in folha.Buttons ?? Enumerable.Empty<string>())
                    linhas.Add("  " + n++ + ". " + botao);
                if (folha.Destruction != null)
                    linhas.Add("  " + n++ + ". " + folha.Destruction);
                if (folha.Cancel != null)
                    linhas.Add("  " + n++ + ". " + folha.Cancel);
                linhas.Add("  (type your choice: its number or text)");
                Avisar(string.Join(Environment.NewLine, linhas));
                FolhaAberta = folha;
                // Waiting for the user does not keep the app busy.
                Linha.ComecarEspera();
            });
        }

        // Answers the open action sheet with a typed line: a choice's number or its text.
        internal static string ResponderFolha(string linha)
        {
            ActionSheetArguments folha = FolhaAberta;
            var escolhas = (folha.Buttons ?? Enumerable.Empty<string>()).ToList();
            if (folha.Destruction != null)
                escolhas.Add(folha.Destruction);
            if (folha.Cancel != null)
                escolhas.Add(folha.Cancel);
            string escolha = int.TryParse(linha.Trim(), out int n) && n >= 1 && n <= escolhas.Count
                ? escolhas[n - 1]
                : escolhas.FirstOrDefault(e => string.Equals(e, linha.Trim(), StringComparison.OrdinalIgnoreCase));
            if (escolha == null)
                return "no such choice: " + linha;
            FolhaAberta = null;
            Linha.AcabarEspera();
            Linha.Enfileirar(() => folha.SetResult(escolha));
            return null;
        }

        // Makes the application's pages able to show alerts, as their renderers do on a phone.
        internal static void Ligar(Application app)
        {
            app.DescendantAdded += (s, e) =>
            {
                if (e.Element is Page pagina)
                    pagina.IsPlatformEnabled = true;
            };
        }

        internal static void Avisar(string aviso)
        {
            lock (avisos)
                avisos.Add(aviso);
        }

        // The notices since the last call.
        internal static List<string> TirarAvisos()
        {
            lock (avisos)
            {
                var copia = new List<string>(avisos);
                avisos.Clear();
                return copia;
            }
        }
    }
}
