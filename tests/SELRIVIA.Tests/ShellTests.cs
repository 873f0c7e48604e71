using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SELRIVIA.Models;
using SELRIVIA.Services;
using SELRIVIA.Views;
using Xamarin.Forms;
using Xunit;
using Fixture = SELRIVIA.Models.cEntityGames.Fixture;

namespace SELRIVIA.Tests
{
    // The shell's tabs and the pages they open, through the text screen and the web service stand-in.
    [Collection("App")]
    public class ShellTests
    {
        /// <summary>
        /// The shell's tab titles and data depend on App._AppLang and App._AppLiga, so both are set
        /// before AppFixture.Iniciar builds it; returns the first screen's text.
        /// </summary>
        static string Iniciar(string _Lang = "BR", string _Liga = "BSA")
        {
            App._AppLang = _Lang;
            App._AppLiga = _Liga;
            return AppFixture.Iniciar();
        }

        /// <summary>
        /// Language and league are static and shared by the "App" collection, so tests that change
        /// them put back the defaults the other tests start from.
        /// </summary>
        static void Repor()
        {
            App._AppLang = "BR";
            App._AppLiga = "BSA";
        }

        // The rows of the first list on the page now shown.
        static List<T> Linhas<T>() => ((IEnumerable<T>)AppFixture.Elementos<CollectionView>()[0].ItemsSource).ToList();

        static string Alertas() => string.Join("\n", AppFixture.Alertas);

        /// <summary>
        /// The page is created inside AppFixture.Executar, so its constructor runs on the app's
        /// thread, as it does on the push.
        /// </summary>
        static void Abrir(Func<Page> _Pagina) => AppFixture.Executar(() => { Shell.Current.Navigation.PushAsync(_Pagina()); });

        static T Servico<T>(string _Path) => AppFixture.Servico<T>(_Path);

        /// <summary>
        /// Rows alternate starting with White at index 0, e.g. three rows give White, #f5f5f5,
        /// White.
        /// </summary>
        static void Listrada(IEnumerable<string> _Cores) =>
            Assert.Equal(_Cores.Select((c, i) => i % 2 != 0 ? "#f5f5f5" : "White"), _Cores);

        [Fact]
        public void NoticiasRecentesPrimeiroRefrescarEToqueAbrePagelink()
        {
            var _Ecra = Iniciar();
            Assert.Contains("Ultimas Noticias Brasileirão", _Ecra);
            var _News = Linhas<cNews.cEntityNews>();
            Assert.True(_News.Count >= 2);
            Assert.All(_News, n => Assert.False(n.HasError));
            // News are listed newest first.
            Assert.Equal(_News.OrderByDescending(n => n.NewsDateDateFormat), _News);
            Assert.Contains(_News[0].NewsHeader, _Ecra);

            AppFixture.Comando("press t1");
            var _Novas = Linhas<cNews.cEntityNews>();
            // A refresh replaces the list rather than changing it in place, yet keeps the same
            // links in the same order.
            Assert.NotSame(_News, _Novas);
            Assert.Equal(_News.Select(n => n.NewsLink), _Novas.Select(n => n.NewsLink));

            // Tap numbers count from 1, so "tap 2" is _News[1].
            _Ecra = AppFixture.Comando("tap 2");
            Assert.IsType<Pagelink>(AppFixture.Executar(() => Shell.Current.CurrentPage));
            Assert.Contains("WebView: " + _News[1].NewsLink, _Ecra);

            // On a slow answer the screen stays drawn while the news load.
            AppFixture.Comando("back");
            // AppFixture.Lento presses t1 with a slow answer; the screen text must not report a
            // blocked main thread.
            Assert.DoesNotContain("main thread is blocked", AppFixture.Lento("t1"));
        }

        [Fact]
        public void TodasAsNoticiasDaOTemaDesportoEToqueAbrePagelink()
        {
            Iniciar();
            var _Ecra = AppFixture.Comando("tab 9");
            Assert.Contains("Ultimas Noticias Desporto", _Ecra);
            var _News = Linhas<cNews.cEntityNews>();
            Assert.NotEmpty(_News);
            Assert.All(_News, n => Assert.False(n.HasError));

            _Ecra = AppFixture.Comando("tap 1");
            Assert.Contains("WebView: " + _News[0].NewsLink, _Ecra);

            // On a slow answer the screen stays drawn while the news load.
            AppFixture.Comando("back");
            Assert.DoesNotContain("main thread is blocked", AppFixture.Lento("t1"));
        }

        [Fact]
        public void MarcadoresListradosESemResultadosAlerta()
        {
            try
            {
                Iniciar();
                var _Ecra = AppFixture.Comando("tab 8");
                var _Jogadores = Linhas<cEntityPlayer>();
                Assert.True(_Jogadores.Count >= 2);
                Listrada(_Jogadores.Select(j => j.cBgColor));
                Assert.Contains(_Jogadores[0].nome, _Ecra);

                // A league with no data makes the page alert "No Results" and show an empty list.
                App._AppLiga = "XXX";
                Abrir(() => new TopScorer());
                Assert.Contains("No Results", Alertas());
                Assert.Empty(Linhas<cEntityPlayer>());
            }
            finally { Repor(); }
        }

        [Fact]
        public void EquipasListadasEToqueAbreTeamDetails()
        {
            Iniciar();
            var _Ecra = AppFixture.Comando("tab 5");
            var _Equipas = Linhas<cEntityTeams>();
            // Teams are shown in the order the service returns them.
            Assert.Equal(Servico<List<cEntityTeams>>("/api/Content/ListLigueTeams?_Entidade=BSA").Select(e => e.team_name), _Equipas.Select(e => e.team_name));
            Listrada(_Equipas.Select(e => e.cBgColor));
            Assert.Contains(_Equipas[0].team_stadium, _Ecra);

            _Ecra = AppFixture.Comando("tap 2");
            Assert.IsType<TeamDetails>(AppFixture.Executar(() => Shell.Current.CurrentPage));
            Assert.Contains("title: " + _Equipas[1].team_name, _Ecra);
        }

        [Fact]
        public void BaseDeDadosDeJogadoresListada()
        {
            Iniciar();
            var _Ecra = AppFixture.Comando("tab 7");
            var _Jogadores = Linhas<cEntityPlayer>();
            Assert.True(_Jogadores.Count >= 2);
            Listrada(_Jogadores.Select(j => j.cBgColor));
            Assert.Contains(_Jogadores[0].nome, _Ecra);
            Assert.Contains(_Jogadores[0].posicao, _Ecra);
        }

        [Fact]
        public void AcercaDaAppMostraOTextoEAlertaOErro()
        {
            try
            {
                Iniciar();
                var _Info = Servico<Dictionary<string, object>>("/api/Content/GetAppInfo?_Entidade=BSA&_Lang=BR")["appinfo"].ToString();
                Assert.Contains(_Info, AppFixture.Comando("tab 10"));

                App._AppLiga = "XXX";
                Abrir(() => new AboutApp());
                // For an unknown league the alert names the league code.
                Assert.Contains("XXX", Alertas());
            }
            finally { Repor(); }
        }

        [Fact]
        public void OutrasLigasMudamLigaELinguaDasPaginasSeguintes()
        {
            try
            {
                Iniciar();
                AppFixture.Comando("tab 11");
                AppFixture.Comando("press Primeira Liga (PT)");
                Assert.Contains("Primeira Liga and PT language Selected", Alertas());
                // One button sets both the language and the league, and the Teams tab then loads
                // that league's clubs.
                Assert.Equal(("PT", "PPL"), (App._AppLang, App._AppLiga));
                AppFixture.Comando("tab 5");
                Assert.Equal(Servico<List<cEntityTeams>>("/api/Content/ListLigueTeams?_Entidade=PPL").Select(e => e.team_id), Linhas<cEntityTeams>().Select(e => e.team_id));

                AppFixture.Comando("tab 11");
                AppFixture.Comando("press Saud Pro League (EN)");
                Assert.Contains("Saudi Pro League and EN language Selected", Alertas());
                Assert.Equal(("EN", "SAP"), (App._AppLang, App._AppLiga));
            }
            finally { Repor(); }
        }

        // The viewed club's mark and colour of a finished game, and the names' colours from the home side.
        static void Marcas(List<Fixture> _Jogos, int _Clube, string _V, string _E, string _D)
        {
            // At least one finished game is required, or the score checks below never run.
            Assert.Contains(_Jogos, f => f.status == 1);
            foreach (var f in _Jogos)
            {
                // Games not finished (status other than 1) carry no mark and black names.
                if (f.status != 1) { Assert.Null(f.textodd); Assert.Equal(("Black", "Black"), (f.corcasa, f.corfora)); continue; }
                // Home goals arrive as a string, away goals as an int.
                int h = int.Parse(f.casagolosmarcados), a = f.foragolosmarcados;
                // The mark follows the viewed club. For example, as the away side in a 1-2 game, s
                // is 1: a win mark and a green button, while corcasa is Red because the home side
                // lost.
                int s = Math.Sign(f.idcasa == _Clube ? h - a : a - h);
                Assert.Equal(s > 0 ? _V : s == 0 ? _E : _D, f.textodd);
                Assert.Equal(s > 0 ? "Green" : s == 0 ? "Orange" : "Red", f.corbutao);
                Assert.Equal(h > a ? "Green" : h == a ? "Orange" : "Red", f.corcasa);
                // Half-time score in brackets, e.g. "(1-0)".
                Assert.Equal("(" + f.casagolosmarcadoshalf + "-" + f.foragolosmarcadoshalf + ")", f.textresult);
            }
        }

        [Fact]
        public void TeamDetailsCabecalhoJogosResumoVideoEPlantel()
        {
            Iniciar();
            AppFixture.Comando("tab 5");
            var _Equipa = Linhas<cEntityTeams>()[0];
            var _Ecra = AppFixture.Comando("tap 1");
            Assert.Contains("title: " + _Equipa.team_name, _Ecra);
            Assert.Contains(_Equipa.team_stadium, _Ecra);
            Assert.Contains("<img " + _Equipa.team_big_logo + ">", _Ecra);
            var _Todos = Linhas<Fixture>();
            // A home win must exist so the winning branch of Marcas is exercised.
            Assert.Contains(_Todos, f => f.idcasa == _Equipa.team_id && f.status == 1 && int.Parse(f.casagolosmarcados) > f.foragolosmarcados);
            Marcas(_Todos, _Equipa.team_id, "V", "E", "D");
            Listrada(_Todos.Select(f => f.cBgColor));

            AppFixture.Comando("press MANDANTE");
            var _Casa = Linhas<Fixture>();
            Assert.All(_Casa, f => Assert.Equal(_Equipa.team_id, f.idcasa));
            AppFixture.Comando("press VISITANTE");
            var _Fora = Linhas<Fixture>();
            Assert.All(_Fora, f => Assert.Equal(_Equipa.team_id, f.idfora));
            // Each game has the club either at home or away, so the two filters split the full
            // list between them.
            Assert.Equal(_Todos.Count, _Casa.Count + _Fora.Count);
            AppFixture.Comando("press TUDO");

            int _Resumo = _Todos.FindIndex(f => !string.IsNullOrEmpty(f.LinkSumario));
            _Ecra = AppFixture.Comando("tap " + (_Resumo + 1));
            // The "g_1_" prefix is stripped from LinkSumario, e.g. "g_1_abc" gives
            // ".../jogo/abc/#/resumo-de-jogo/resumo-de-jogo".
            Assert.Contains("WebView: https://www.flashscore.com.br/jogo/" + _Todos[_Resumo].LinkSumario.Replace("g_1_", "") + "/#/resumo-de-jogo/resumo-de-jogo", _Ecra);
            AppFixture.Comando("back");
            int _SemResumo = _Todos.FindIndex(f => string.IsNullOrEmpty(f.LinkSumario));
            AppFixture.Comando("tap " + (_SemResumo + 1));
            Assert.Contains("Sem Ficha de jogo Disponivel", Alertas());

            // An empty Linkfotovideo marks a game without video; pressing the row's image opens
            // Linkvideo in the browser.
            int _Video = _Todos.FindIndex(f => f.Linkfotovideo != "");
            Assert.Contains("(browser) opened " + _Todos[_Video].Linkvideo, AppFixture.Comando("press " + (_Video + 1) + " imagem_youtube.png"));
            int _SemVideo = _Todos.FindIndex(f => f.Linkfotovideo == "");
            AppFixture.Comando("press " + (_SemVideo + 1) + " img");
            Assert.Contains("Sem Video Disponivel", Alertas());

            _Ecra = AppFixture.Comando("press ESCALAÇÃO");
            Assert.IsType<TeamPage>(AppFixture.Executar(() => Shell.Current.CurrentPage));
            Assert.Contains("title: " + _Equipa.team_name, _Ecra);
            var _Plantel = Linhas<cEntityPlayer>();
            Assert.NotEmpty(_Plantel);
            Listrada(_Plantel.Select(j => j.cBgColor));
            Assert.Contains(_Plantel[0].nome, _Ecra);
        }

        [Fact]
        public void TeamDetailsLetrasEResumoPorLingua()
        {
            try
            {
                Iniciar();
                int _Clube = Servico<List<cEntityTeams>>("/api/Content/ListLigueTeams?_Entidade=BSA")[0].team_id;
                // Marks per language; the default BR marks V, E, D are checked in the test above.
                foreach (var (_Lang, _V, _E, _D) in new[] { ("EN", "W", "D", "L"), ("ES", "G", "E", "P") })
                {
                    App._AppLang = _Lang;
                    Abrir(() => new TeamDetails(_Clube));
                    var _Jogos = Linhas<Fixture>();
                    Marcas(_Jogos, _Clube, _V, _E, _D);
                    if (_Lang == "ES")
                    {
                        AppFixture.Comando("tap " + (_Jogos.FindIndex(f => string.IsNullOrEmpty(f.LinkSumario)) + 1));
                        Assert.Contains("ATENCIÓN: No hay resumen disponible", Alertas());
                    }
                }
            }
            finally { Repor(); }
        }

        [Fact]
        public void TitulosDosSeparadoresPorLinguaEConferenciasSoNaMLS()
        {
            try
            {
                var _Ecra = Iniciar("PT", "PPL");
                // No conference tabs outside MLS; for MLS tabs 6 and 7 become conferences and the
                // schedule moves to 8.
                Assert.Contains("Clubes | 6 Jornadas | 7 Base Dados Jogadores | 8 Melhores Marcadores", _Ecra);
                Assert.DoesNotContain("Conference", _Ecra);
                _Ecra = Iniciar("EN", "PL");
                Assert.Contains("News | 2 Predictions | 3 Next Games | 4 Tables | 5 Teams | 6 Schedule | 7 Player Database | 8 Top Scorers | 9 All Sports News | 10 About The APP | 11 Other Leagues", _Ecra);
                _Ecra = Iniciar("ES", "PD");
                Assert.Contains("Noticias | 2 Predicciones | 3 Próximos partidos | 4 Clasificación | 5 Equipos | 6 Calendario | 7 Base de datos de jugadores | 8 Mejores goleadores | 9 Todas las noticias deportivas | 10 Acerca de la aplicación | 11 Otras ligas", _Ecra);
                _Ecra = Iniciar("EN", "MLS");
                Assert.Contains("5 Teams | 6 Estern Conference | 7 Western Conference | 8 Schedule", _Ecra);
            }
            finally { Repor(); }
        }

        // cNews, run off the main thread as the pages run it (it sets that thread's culture).
        static List<cNews.cEntityNews> Feed(string _Liga, string _Tema, string _Pesquisa)
        {
            App._AppLiga = _Liga;
            // Running on a pool thread keeps the culture cNews sets off the test thread.
            return Task.Run(() => new cNews().ListLastNews(_Liga, _Tema, _Pesquisa)).Result;
        }

        [Fact]
        public void FeedComFalhaOuVazioDaUmaEntradaDeErro()
        {
            var _Antes = App._WebService;
            try
            {
                // An unknown league with a search that matches nothing gives a single "No Data"
                // entry, not an empty list.
                var _Vazio = Assert.Single(Feed("XXX", "", "zzzzzz"));
                Assert.True(_Vazio.HasError);
                Assert.Equal("No Data", _Vazio.HasErrorDesc);

                App._WebService = "http://127.0.0.1:9";
                var _Falha = Assert.Single(Feed("BSA", "", ""));
                Assert.True(_Falha.HasError);
                Assert.Contains("HttpRequestException", _Falha.HasErrorDesc);
            }
            finally { App._WebService = _Antes; Repor(); }
        }

        [Fact]
        public void DiasDaSemanaPorLingua()
        {
            // Names are ordered Sunday first to match the DayOfWeek numbering used as the index
            // below.
            var _Dias = new Dictionary<string, string[]>
            {
                ["BR"] = new[] { "Dom.", "Seg.", "Ter.", "Qua.", "Qui.", "Sex.", "Sab." },
                ["ES"] = new[] { "Domingo", "Lunes", "Martes", "Miércoles.", "Jueves.", "Viernes.", "Sabado" },
                ["EN"] = Enum.GetNames(typeof(DayOfWeek)),
            };
            try
            {
                foreach (var _Lingua in _Dias)
                {
                    App._AppLang = _Lingua.Key;
                    var _News = Feed("BSA", "", "");
                    // At least two different weekdays are needed so more than one name is checked.
                    Assert.True(_News.Select(n => n.NewsDateDateFormat.DayOfWeek).Distinct().Count() >= 2);
                    // NewsShow starts with the weekday name and a space, e.g. a Monday in BR gives
                    // "Seg. ".
                    Assert.All(_News, n => Assert.StartsWith(_Lingua.Value[(int)n.NewsDateDateFormat.DayOfWeek] + " ", n.NewsShow));
                }
            }
            finally { Repor(); }
        }
    }
}
