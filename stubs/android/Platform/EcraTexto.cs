// Stand-in for the Android renderers of Xamarin.Forms: the app's screen written as text, and the
// user's taps typed as commands. Whenever the app is idle it prints the shell's tabs, the
// navigation stack, the page's title and toolbar items, then the visible elements in order, each
// list as numbered rows built from its ItemTemplate. Notices (alerts, action sheets, URLs opened
// in the browser, exceptions) shown since the last screen come first.
// Commands: tab N, tap N, tap LIST N, press TEXT, press tN, press N TEXT, pick NAME N,
// date NAME dd-MM-yyyy, back, quit. A line typed while an action sheet is open answers it.
// The tests use the same members: Iniciar, NaLinha, EsperarOcioso, Desenhar, Executar.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Microcharts.Forms;

namespace Xamarin.Forms.Platform.Android
{
    public static class EcraTexto
    {
        // How long a command may keep the app busy before the screen is printed anyway.
        public static TimeSpan Limite { get; set; } = TimeSpan.FromSeconds(20);

        static readonly ManualResetEventSlim fim = new ManualResetEventSlim();

        // Whether LoadApplication reads commands from the console (the program sets it; tests don't).
        public static bool LerConsola { get; set; }

        // Installs the platform without an activity (for tests): Forms.Init's work.
        public static void Iniciar() => Plataforma.Iniciar();

        // Runs the action on the main thread, then waits until the app is idle (or the time limit).
        public static void NaLinha(Action acao)
        {
            Plataforma.Linha.Executar(acao);
            EsperarOcioso();
        }

        public static T NaLinha<T>(Func<T> funcao)
        {
            T resultado = default;
            NaLinha(() => { resultado = funcao(); });
            return resultado;
        }

        // True when the app became idle within the time limit.
        public static bool EsperarOcioso() => Plataforma.Linha.EsperarOcioso(Limite);

        // Makes the application current, gives it its main page's start, and shows it: what
        // LoadApplication does. Runs on the main thread.
        public static void Mostrar(Application app)
        {
            Plataforma.Linha.Executar(() =>
            {
                Application.Current = app;
                Plataforma.Ligar(app);
                foreach (Page pagina in Descendentes(app).OfType<Page>())
                    pagina.IsPlatformEnabled = true;
                // The main page appears (a shell passes it on to its current tab's page), then the
                // first tab's page is made if the shell has not made it yet.
                ((IPageController)app.MainPage).SendAppearing();
                if (app.MainPage is Shell shell)
                    Separador(shell);
            });
        }

        // The screen as text, once the app is idle; the notices since the last screen come first.
        public static string Desenhar()
        {
            var texto = new StringBuilder();
            if (!EsperarOcioso())
                texto.AppendLine("(still busy after " + Limite.TotalSeconds + " s)");
            foreach (string aviso in Plataforma.TirarAvisos())
                texto.AppendLine(aviso);
            try
            {
                var ecra = new StringBuilder();
                if (Plataforma.Linha.Executar(() => Escrever(ecra), Limite))
                    texto.Append(ecra);
                else
                    texto.AppendLine("(the main thread is blocked: no screen)");
            }
            catch (Exception e)
            {
                texto.AppendLine("! exception while writing the screen: " + e);
            }
            return texto.ToString();
        }

        // Runs one command line; gives null, or the reason it could not run.
        public static string Executar(string linha)
        {
            linha = (linha ?? "").Trim();
            if (Plataforma.FolhaAberta != null)
                return Plataforma.ResponderFolha(linha);
            string[] partes = linha.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (partes.Length == 0)
                return null;
            string erro = null;
            string resto = partes.Length > 1 ? linha.Substring(partes[0].Length).Trim() : "";
            try
            {
                Plataforma.Linha.Executar(() => erro = Comando(partes[0].ToLowerInvariant(), partes, resto));
            }
            catch (Exception e)
            {
                erro = "! exception: " + e.GetType().Name + ": " + e.Message;
            }
            EsperarOcioso();
            return erro;
        }

        // The command loop: prints the screen, reads a line, runs it; until "quit" or the input ends.
        public static void Correr(TextReader entrada, TextWriter saida)
        {
            try
            {
                while (true)
                {
                    saida.Write(Desenhar());
                    saida.Write("> ");
                    saida.Flush();
                    string linha = entrada.ReadLine();
                    if (linha == null)
                    {
                        saida.WriteLine();
                        break;
                    }
                    // A piped command is echoed, so that the output reads as a session.
                    if (Console.IsInputRedirected)
                        saida.WriteLine(linha);
                    if (linha.Trim() == "quit")
                        break;
                    string erro = Executar(linha);
                    if (erro != null)
                        saida.WriteLine(erro);
                }
            }
            finally
            {
                saida.Flush();
                fim.Set();
            }
        }

        // Waits until the command loop ends.
        public static void EsperarFim() => fim.Wait();

        // ---- commands (on the main thread) ----

        static string Comando(string nome, string[] partes, string resto)
        {
            Page pagina = PaginaAtual();
            switch (nome)
            {
                case "tab":
                    {
                        if (!(Application.Current?.MainPage is Shell shell))
                            return "no shell";
                        var tabs = Tabs(shell);
                        if (partes.Length < 2 || !int.TryParse(partes[1], out int n) || n < 1 || n > tabs.Count)
                            return "tab N: N from 1 to " + tabs.Count;
                        shell.CurrentItem.CurrentItem = tabs[n - 1];
                        Separador(shell);
                        return null;
                    }
                case "tap":
                    {
                        if (partes.Length == 2 && int.TryParse(partes[1], out int n))
                            return Tocar(Listas(pagina).FirstOrDefault(), n);
                        if (partes.Length == 3 && int.TryParse(partes[2], out n))
                            return Tocar(Listas(pagina).FirstOrDefault(l => Nome(l, pagina) == partes[1]), n);
                        return "tap N | tap LIST N";
                    }
                case "press":
                    {
                        if (partes.Length < 2)
                            return "press TEXT | press tN | press N TEXT";
                        if (partes.Length == 2 && partes[1].StartsWith("t") && int.TryParse(partes[1].Substring(1), out int t))
                        {
                            var itens = Barra(pagina);
                            if (t < 1 || t > itens.Count)
                                return "no toolbar item t" + t;
                            if (!itens[t - 1].IsEnabled)
                                return "toolbar item t" + t + " is disabled";
                            ((IMenuItemController)itens[t - 1]).Activate();
                            return null;
                        }
                        if (partes.Length > 2 && int.TryParse(partes[1], out int n))
                        {
                            View lista = Listas(pagina).FirstOrDefault();
                            if (lista == null)
                                return "no list";
                            var linhas = Linhas(lista);
                            if (n < 1 || n > linhas.Count)
                                return "no row " + n;
                            string nomeBotao = resto.Substring(partes[1].Length).Trim();
                            return Premir(Visiveis(linhas[n - 1]), nomeBotao);
                        }
                        return Premir(Visiveis(pagina), resto);
                    }
                case "pick":
                    {
                        Picker picker = Visiveis(pagina).OfType<Picker>().FirstOrDefault(p => Nome(p, pagina) == (partes.Length > 1 ? partes[1] : ""));
                        if (picker == null || partes.Length < 3 || !int.TryParse(partes[2], out int n))
                            return "pick NAME N: NAME of a visible picker";
                        if (n < 1 || n > Itens(picker).Count)
                            return "no item " + n;
                        picker.SelectedIndex = n - 1;
                        return null;
                    }
                case "date":
                    {
                        DatePicker data = Visiveis(pagina).OfType<DatePicker>().FirstOrDefault(p => Nome(p, pagina) == (partes.Length > 1 ? partes[1] : ""));
                        if (data == null || partes.Length < 3 || !DateTime.TryParseExact(partes[2], "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dia))
                            return "date NAME dd-MM-yyyy: NAME of a visible date picker";
                        data.Date = dia;
                        return null;
                    }
                case "back":
                    {
                        // The hardware back button: the shown page handles it first, then its
                        // navigation (Shell, NavigationPage) pops.
                        Page raiz = Application.Current?.MainPage;
                        if (raiz == null)
                            return "no app";
                        if (raiz.Navigation.ModalStack.Count > 0)
                        {
                            raiz.Navigation.PopModalAsync();
                            return null;
                        }
                        if (!raiz.SendBackButtonPressed())
                            return "(back at the first page: Android would leave the app)";
                        return null;
                    }
                default:
                    return "commands: tab N | tap N | tap LIST N | press TEXT | press tN | press N TEXT | pick NAME N | date NAME dd-MM-yyyy | back | quit";
            }
        }

        static string Tocar(View lista, int n)
        {
            if (lista == null)
                return "no list";
            IList itens = Itens(lista);
            if (n < 1 || n > itens.Count)
                return "no row " + n;
            object item = itens[n - 1];
            if (lista is ListView listView)
            {
                // What the list's renderer does on a tap: select the row, raise ItemTapped.
                listView.NotifyRowTapped(n - 1, null);
                return null;
            }
            var colecao = (SelectableItemsView)lista;
            if (colecao.SelectionMode == SelectionMode.Single)
                colecao.SelectedItem = item;
            else if (colecao.SelectionMode == SelectionMode.Multiple)
                colecao.SelectedItems.Add(item);
            else
                return "the list takes no taps (SelectionMode None)";
            return null;
        }

        static string Premir(IEnumerable<Element> visiveis, string texto)
        {
            foreach (Element e in visiveis)
            {
                if (e is Button botao && string.Equals((botao.Text ?? "").Trim(), texto, StringComparison.OrdinalIgnoreCase))
                {
                    if (!botao.IsEnabled)
                        return "the button \"" + texto + "\" is disabled";
                    ((IButtonController)botao).SendClicked();
                    return null;
                }
                // An image button by its image, as the screen writes it: "img NAME" or just NAME.
                if (e is ImageButton imagem && (string.Equals(Fonte(imagem.Source), texto, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(("img " + Fonte(imagem.Source)).Trim(), texto, StringComparison.OrdinalIgnoreCase)))
                {
                    ((IButtonController)imagem).SendClicked();
                    return null;
                }
            }
            return "no visible button \"" + texto + "\"";
        }

        // ---- what is shown ----

        static void Separador(Shell shell)
        {
            // A tab's page is made from its template when the tab is first shown.
            ShellSection seccao = shell.CurrentItem?.CurrentItem;
            if (seccao?.CurrentItem != null)
            {
                Page pagina = ((IShellContentController)seccao.CurrentItem).GetOrCreateContent();
                pagina.IsPlatformEnabled = true;
            }
        }

        static List<ShellSection> Tabs(Shell shell) =>
            shell.CurrentItem == null ? new List<ShellSection>() : ((IShellItemController)shell.CurrentItem).GetItems().ToList();

        // The page the user sees.
        static Page PaginaAtual()
        {
            Page raiz = Application.Current?.MainPage;
            if (raiz == null)
                return null;
            if (raiz.Navigation.ModalStack.Count > 0)
                return Mostrada(raiz.Navigation.ModalStack.Last());
            return Mostrada(raiz);
        }

        static Page Mostrada(Page pagina)
        {
            switch (pagina)
            {
                case Shell shell:
                    ShellSection seccao = shell.CurrentItem?.CurrentItem;
                    if (seccao == null)
                        return shell;
                    if (seccao.Stack.Count > 1)
                        return seccao.Stack.Last();
                    return seccao.CurrentItem == null ? shell : ((IShellContentController)seccao.CurrentItem).GetOrCreateContent();
                case NavigationPage navegacao:
                    return Mostrada(navegacao.CurrentPage);
                case TabbedPage separadores:
                    return Mostrada(separadores.CurrentPage);
                default:
                    return pagina;
            }
        }

        static List<ToolbarItem> Barra(Page pagina) =>
            pagina?.ToolbarItems.ToList() ?? new List<ToolbarItem>();

        static void Escrever(StringBuilder texto)
        {
            Page raiz = Application.Current?.MainPage;
            if (raiz == null)
            {
                texto.AppendLine("(no app)");
                return;
            }
            texto.AppendLine(new string('=', 60));
            if (raiz is Shell shell)
            {
                ShellSection atual = shell.CurrentItem?.CurrentItem;
                var tabs = Tabs(shell).Select((s, i) => (s == atual ? "*" : " ") + (i + 1) + " " + s.Title);
                texto.AppendLine("tabs: " + string.Join(" |", tabs));
                // The section's first page is its tab's; the rest were pushed.
                var pilha = new List<string>();
                if (atual != null)
                    pilha = new[] { Titulo(atual) }.Concat(atual.Stack.Skip(1).Select(Titulo)).ToList();
                pilha.AddRange(raiz.Navigation.ModalStack.Select(Titulo));
                texto.AppendLine("stack: " + string.Join(" > ", pilha));
            }
            else
            {
                var pilha = raiz.Navigation.NavigationStack.Concat(raiz.Navigation.ModalStack).Select(Titulo);
                texto.AppendLine("stack: " + string.Join(" > ", pilha));
            }
            Page pagina = PaginaAtual();
            texto.AppendLine("title: " + pagina?.Title);
            var barra = Barra(pagina);
            if (barra.Count > 0)
                texto.AppendLine("toolbar: " + string.Join("  ", barra.Select((i, n) => "t" + (n + 1) + " " + (string.IsNullOrEmpty(i.Text) ? Fonte(i.IconImageSource) : i.Text))));
            texto.AppendLine(new string('-', 60));
            var visiveis = Visiveis(pagina);
            for (int n = 0; n < visiveis.Count; n++)
            {
                Element e = visiveis[n];
                // Texts side by side in one row of a grid share a line.
                if (Lado(e) != null)
                {
                    var textos = new List<string> { Texto(e) };
                    while (n + 1 < visiveis.Count && Equals(Lado(visiveis[n + 1]), Lado(e)))
                        textos.Add(Texto(visiveis[++n]));
                    textos.RemoveAll(string.IsNullOrEmpty);
                    if (textos.Count > 0)
                        texto.AppendLine(string.Join(" | ", textos));
                    continue;
                }
                string linha = Linha(e, pagina);
                if (linha != null)
                    texto.AppendLine(linha);
                if (e is ItemsView || e is ListView)
                {
                    var linhas = Linhas((View)e);
                    for (int i = 0; i < linhas.Count; i++)
                        texto.AppendLine("  " + (i + 1) + ". " + string.Join(" | ", Visiveis(linhas[i]).Select(Texto).Where(s => !string.IsNullOrEmpty(s))));
                }
            }
        }

        // For a label, button or image in a grid: its grid and row; otherwise null.
        static Tuple<Grid, int> Lado(Element e) =>
            (e is Label || e is Button || e is Image || e is ImageButton) && e.Parent is Grid grelha
                ? Tuple.Create(grelha, Grid.GetRow(e))
                : null;

        static string Titulo(Element e)
        {
            switch (e)
            {
                case ShellSection s: return s.Title;
                case Page p: return string.IsNullOrEmpty(p.Title) ? p.GetType().Name : p.Title;
                default: return e?.ToString();
            }
        }

        // One element on its own line; null for those with nothing to show.
        static string Linha(Element e, Page pagina)
        {
            switch (e)
            {
                case Entry entrada:
                    return "Entry " + Nome(entrada, pagina) + ": \"" + entrada.Text + "\"" + (string.IsNullOrEmpty(entrada.Text) && entrada.Placeholder != null ? " (" + entrada.Placeholder + ")" : "");
                case Editor editor:
                    return "Editor " + Nome(editor, pagina) + ": \"" + editor.Text + "\"";
                case Picker picker:
                    {
                        var itens = Itens(picker);
                        string atual = picker.SelectedIndex >= 0 && picker.SelectedIndex < itens.Count ? itens[picker.SelectedIndex] : "";
                        return "Picker " + Nome(picker, pagina) + ": \"" + atual + "\" (" + string.Join(", ", itens.Select((s, i) => (i + 1) + " " + s)) + ")";
                    }
                case DatePicker data:
                    return "DatePicker " + Nome(data, pagina) + ": " + data.Date.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
                case WebView web:
                    return "WebView: " + (web.Source is UrlWebViewSource url ? url.Url : web.Source is HtmlWebViewSource ? "(html)" : "");
                case ChartView grafico:
                    return "Chart: " + string.Join("; ", (grafico.Chart?.Entries ?? Enumerable.Empty<Microcharts.ChartEntry>()).Select(c => c.Label + " " + (c.ValueLabel ?? c.Value.ToString(CultureInfo.InvariantCulture))));
                case ActivityIndicator roda:
                    return roda.IsRunning ? "(loading...)" : null;
                case ListView lista:
                    return "List " + Nome(lista, pagina) + ": " + Itens(lista).Count + " rows";
                case ItemsView colecao:
                    return "List " + Nome(colecao, pagina) + ": " + Itens(colecao).Count + " rows";
                default:
                    string texto = Texto(e);
                    return string.IsNullOrEmpty(texto) ? null : texto;
            }
        }

        // The text of a label, button or image, as a row writes it.
        static string Texto(Element e)
        {
            switch (e)
            {
                case Label rotulo:
                    return rotulo.FormattedText != null ? string.Concat(rotulo.FormattedText.Spans.Select(s => s.Text)) : rotulo.Text;
                case Button botao:
                    return "[" + botao.Text?.Trim() + "]";
                case ImageButton imagem:
                    return ("[img " + Fonte(imagem.Source)).Trim() + "]";
                case Image imagem:
                    return imagem.Source == null ? null : "<img " + Fonte(imagem.Source) + ">";
                default:
                    return null;
            }
        }

        static string Fonte(ImageSource fonte)
        {
            switch (fonte)
            {
                case FileImageSource ficheiro: return ficheiro.File;
                case UriImageSource uri: return uri.Uri?.ToString();
                case null: return "";
                default: return fonte.GetType().Name;
            }
        }

        // The x:Name of an element (the page's field that holds it), or its StyleId; else its kind
        // and place among the page's visible elements of that kind (picker1, picker2...).
        static string Nome(Element e, Page pagina)
        {
            if (!string.IsNullOrEmpty(e.StyleId))
                return e.StyleId;
            for (Type t = pagina?.GetType(); t != null && t != typeof(Page); t = t.BaseType)
                foreach (FieldInfo campo in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (campo.FieldType.IsInstanceOfType(e) && ReferenceEquals(campo.GetValue(pagina), e))
                        return campo.Name;
            var iguais = Visiveis(pagina).Where(o => o.GetType() == e.GetType()).ToList();
            return e.GetType().Name.ToLowerInvariant() + (iguais.IndexOf(e) + 1);
        }

        // The visible elements of a page or view, in order, lists included but not their rows.
        static List<Element> Visiveis(Element raiz)
        {
            var lista = new List<Element>();
            if (raiz != null)
                Juntar(raiz is ContentPage pagina ? pagina.Content : raiz, lista);
            return lista;
        }

        static void Juntar(Element e, List<Element> lista)
        {
            if (e == null || (e is VisualElement v && !v.IsVisible))
                return;
            lista.Add(e);
            if (e is ItemsView || e is ListView)
                return;
            IEnumerable<Element> filhos = ((IElementController)e).LogicalChildren;
            if (e is Grid)
                filhos = filhos.OrderBy(f => Grid.GetRow((BindableObject)f)).ThenBy(f => Grid.GetColumn((BindableObject)f));
            foreach (Element filho in filhos.ToList())
                Juntar(filho, lista);
        }

        static List<Element> Descendentes(Element raiz)
        {
            var lista = new List<Element> { raiz };
            foreach (Element filho in ((IElementController)raiz).LogicalChildren)
                lista.AddRange(Descendentes(filho));
            return lista;
        }

        // The lists of a page, in order.
        static List<View> Listas(Page pagina) =>
            Visiveis(pagina).Where(e => e is ItemsView || e is ListView).Cast<View>().ToList();

        static IList Itens(View lista)
        {
            IEnumerable fonte = lista is ListView l ? l.ItemsSource : ((ItemsView)lista).ItemsSource;
            return fonte == null ? new List<object>() : fonte.Cast<object>().ToList();
        }

        static List<string> Itens(Picker picker)
        {
            if (picker.ItemsSource == null)
                return picker.Items.ToList();
            var textos = new List<string>();
            foreach (object item in picker.ItemsSource)
                textos.Add(picker.ItemDisplayBinding == null ? item?.ToString() : Mostrar(picker.ItemDisplayBinding, item));
            return textos;
        }

        static string Mostrar(BindingBase ligacao, object item)
        {
            var rotulo = new Label { BindingContext = item };
            rotulo.SetBinding(Label.TextProperty, ligacao);
            return rotulo.Text;
        }

        // The rows of a list, each built from its ItemTemplate with the item as BindingContext, as
        // a list's renderer builds them.
        static List<Element> Linhas(View lista)
        {
            var linhas = new List<Element>();
            if (lista is ListView listView)
            {
                // The list's own cells: the ones a tap goes to.
                var celulas = ((ITemplatedItemsView<Cell>)listView).TemplatedItems;
                for (int i = 0; i < celulas.Count; i++)
                {
                    Cell celula = celulas[i];
                    linhas.Add(celula is ViewCell vc ? (Element)vc.View : celula is TextCell tc ? new Label { Text = tc.Text + (string.IsNullOrEmpty(tc.Detail) ? "" : " | " + tc.Detail) } : celula);
                }
                return linhas;
            }
            var colecao = (ItemsView)lista;
            foreach (object item in Itens(lista))
            {
                DataTemplate modelo = colecao.ItemTemplate;
                if (modelo is DataTemplateSelector seletor)
                    modelo = seletor.SelectTemplate(item, colecao);
                if (modelo == null)
                {
                    linhas.Add(new Label { Text = item?.ToString() });
                    continue;
                }
                object conteudo = modelo.CreateContent();
                View vista = conteudo is ViewCell celula ? celula.View : (View)conteudo;
                vista.BindingContext = item;
                vista.Parent = colecao;
                linhas.Add(vista);
            }
            return linhas;
        }
    }
}
