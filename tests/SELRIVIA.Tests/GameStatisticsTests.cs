using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Microcharts.Forms;
using Newtonsoft.Json;
using SELRIVIA.Models;
using SELRIVIA.Views;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;
using Fixture = SELRIVIA.Models.cEntityGames.Fixture;

namespace SELRIVIA.Tests
{
    // The game statistics page, opened as the user opens it, against the web service stand-in.
    [Collection("App")]
    public class GameStatisticsTests
    {
        static T Servico<T>(string _Path) => AppFixture.Servico<T>(_Path);

        static T Elemento<T>(string _Nome) where T : Element =>
            AppFixture.Executar(() => Shell.Current.CurrentPage.FindByName<T>(_Nome));

        static List<Fixture> Itens(string _Lista) =>
            (Elemento<CollectionView>(_Lista).ItemsSource as IEnumerable<Fixture>)?.ToList() ?? new List<Fixture>();

        // Opens, from Next games of league _Liga, the statistics of the first game _Escolha takes.
        static Fixture AbrirDosProximos(string _Liga = "BSA", Func<Fixture, bool> _Escolha = null)
        {
            App._AppLiga = _Liga;
            AppFixture.Iniciar();
            AppFixture.Comando("tab 3");
            var _Jogos = Itens("ListViewtodaygames");
            int n = _Jogos.FindIndex(f => f.idExterno != 0 && (_Escolha == null || _Escolha(f)));
            AppFixture.Comando("press " + (n + 1) + " ESTATISTICAS E ODDS");
            Assert.IsType<GameStatistics>(AppFixture.Executar(() => Shell.Current.CurrentPage));
            Assert.Empty(AppFixture.Alertas);
            return _Jogos[n];
        }

        [Fact]
        public void AbreDosProximosJogosEDosPrognosticosComOCabecalho()
        {
            try
            {
                var f = AbrirDosProximos();
                var _Ecra = AppFixture.Ecra();
                foreach (string s in new[] { f.homeTeamName, f.awayTeamName, f._date + " " + f._time, f.finalgolosmarcadosalfa, f.logohome })
                    Assert.Contains(s, _Ecra);
                Assert.Equal(f.gameBet, Elemento<Label>("_GameStatus").Text);

                AppFixture.Comando("tab 2");
                var p = Itens("ListViewtodaygames").First();
                _Ecra = AppFixture.Comando("tap 1");
                Assert.IsType<GameStatistics>(AppFixture.Executar(() => Shell.Current.CurrentPage));
                Assert.Contains(p.homeTeamName, _Ecra);
                Assert.Contains(p.awayTeamName, _Ecra);
                Assert.Equal(p.gameStatus, Elemento<Label>("_GameStatus").Text);
                Assert.Equal(p.casagolosmarcadosAlfa, Elemento<Label>("_HomeGoals").Text);
            }
            finally { App._AppLiga = "BSA"; }
        }

        [Fact]
        public void EstatisticasUltimosQuatroJogosPorResultadoECincoGraficos()
        {
            var f = AbrirDosProximos();
            // Each row of boxes: the club, the mode asked for, and the goals for and against it.
            var _Filas = new (string nome, int clube, int modo, Func<Fixture, int, (int, int)> golos)[]
            {
                ("HomeL{0}", f.idcasa, 1, (g, c) => (int.Parse(g.casagolosmarcados), g.casagolossofridos)),
                ("AwayL{0}", f.idfora, 2, (g, c) => (g.foragolosmarcados, g.foragolossofridos)),
                ("HomeL{0}X", f.idcasa, 4, (g, c) => g.idcasa == c ? (int.Parse(g.casagolosmarcados), g.casagolossofridos) : (g.casagolossofridos, int.Parse(g.casagolosmarcados))),
                ("AwayL{0}X", f.idfora, 4, (g, c) => g.idcasa == c ? (int.Parse(g.casagolosmarcados), g.casagolossofridos) : (g.casagolossofridos, int.Parse(g.casagolosmarcados))),
            };
            var _Vistos = new HashSet<Color>();
            foreach (var (nome, clube, modo, golos) in _Filas)
            {
                var _Jogos = Servico<List<Fixture>>("/api/Bet/GetGamesByClub?club=" + clube + "&league=" + f.liga + "&day=99&homeaway=" + modo);
                Assert.NotEmpty(_Jogos);
                for (int i = 0; i < Math.Min(4, _Jogos.Count); i++)
                {
                    var (a, b) = golos(_Jogos[i], clube);
                    var l = Elemento<Label>(string.Format(nome, i + 1));
                    var _Cor = a > b ? Color.Green : a == b ? Color.Yellow : Color.Red;
                    Assert.Equal(modo == 2 ? _Jogos[i].foragolosmarcados + "-" + _Jogos[i].foragolossofridos : _Jogos[i].casagolosmarcados + "-" + _Jogos[i].casagolossofridos, l.Text);
                    Assert.Equal(_Cor, l.BackgroundColor);
                    Assert.Equal(_Cor, Elemento<BoxView>("Box" + string.Format(nome, i + 1)).BackgroundColor);
                    _Vistos.Add(_Cor);
                }
            }
            Assert.True(_Vistos.Count > 1);

            var s = Servico<Fixture>("/api/Report/GetStatsGame?_IdGame=" + f.idgame);
            float[] Valores(string _Grafico) => Elemento<ChartView>(_Grafico).Chart.Entries.Select(e => e.Value).ToArray();
            Assert.Equal(new[] { s.Analise1V, s.Analise1E, s.Analise1D }.Select(v => (float)v), Valores("Chart1"));
            Assert.Equal(new[] { s.Analise2V, s.Analise2E, s.Analise2D }.Select(v => (float)v), Valores("Chart2"));
            Assert.Equal(new[] { s.Analise3V, s.Analise3E, s.Analise3D }.Select(v => (float)v), Valores("Chart3"));
            Assert.Equal(new[] { s.Analise4V, s.Analise4E, s.Analise4D }.Select(v => (float)v), Valores("Chart4"));
            Assert.Equal(new[] { s.vitoriascasa, s.empatescasa, s.derrotascasa }.Select(v => float.Parse(v.Replace(".00", ""))), Valores("Chart5a"));
            // Chart 1 ranks its bars: the largest green, the smallest orange.
            var _Barras = Elemento<ChartView>("Chart1").Chart.Entries.ToList();
            Assert.Equal(SKColor.Parse("#33FF83"), _Barras.OrderBy(e => e.Value).Last().Color);
            Assert.Equal(SKColor.Parse("#FF8A33"), _Barras.OrderBy(e => e.Value).First().Color);
        }

        [Fact]
        public void JogosDeCadaEquipaConfrontosOuNenhumEEquipasAbremTeamDetails()
        {
            try
            {
                var f = AbrirDosProximos();
                AppFixture.Comando("press Jogos");
                Assert.True(Elemento<ScrollView>("_Scrool2").IsVisible);
                Assert.False(Elemento<ScrollView>("_Scrool1").IsVisible);
                Assert.Equal(new[] { Color.WhiteSmoke, Color.WhiteSmoke, Color.Red }, new[] { "_Btn1", "_Btn2", "_Btn3" }.Select(b => Elemento<Button>(b).BackgroundColor));

                var _Casa = Itens("ListaJogosCasa");
                Assert.Equal(Servico<List<Fixture>>("/api/Bet/GetGamesByClub?club=" + f.idcasa + "&league=" + f.liga + "&day=99&homeaway=1").Count, _Casa.Count);
                Assert.All(_Casa, g => Assert.Contains(g.fultimescore, AppFixture.Ecra()));
                // The rows take their stripe and result colours from the games.
                var _Modelo = Elemento<CollectionView>("ListaJogosCasa").ItemTemplate;
                var _Celulas = AppFixture.Executar(() =>
                {
                    var v = (Grid)_Modelo.CreateContent();
                    v.BindingContext = _Casa[1];
                    return ((Grid)((StackLayout)v.Children[0]).Children[0]).Children.ToList();
                });
                Assert.Equal(Color.FromHex("#f5f5f5"), _Celulas.OfType<BoxView>().Single().BackgroundColor);
                Assert.Equal((Color)new ColorTypeConverter().ConvertFromInvariantString(_Casa[1].cFrColor), ((Label)_Celulas[3]).TextColor);

                AppFixture.Comando("press Fora");
                var _Fora = Servico<List<Fixture>>("/api/Bet/GetGamesByClub?club=" + f.idcasa + "&league=" + f.liga + "&day=99&homeaway=2");
                Assert.Equal(_Fora.Select(g => g.idgame), Itens("ListaJogosCasa").Select(g => g.idgame));
                AppFixture.Comando("press Em casa");
                Assert.All(Itens("ListaJogosfora"), g => Assert.Equal(f.idfora, g.idcasa));
                Assert.Equal(Servico<List<Fixture>>("/api/Bet/GetHeadToHead?clubHome=" + f.idcasa + "&clubAway=" + f.idfora).Count, Itens("ListViewTeamHeadToHead").Count);
                // Each crest of a head to head sits beside its own club's name.
                Assert.All(Itens("ListViewTeamHeadToHead"), g => Assert.Contains(g.homeTeamName + " | <img " + g.logohome + "> | <img " + g.logoaway + "> | " + g.awayTeamName, AppFixture.Ecra()));
                // On a slow answer the screen stays drawn while a club's games load.
                Assert.DoesNotContain("main thread is blocked", AppFixture.Lento("_Btn2B"));

                AppFixture.Comando("press Equipa Visitante");
                Assert.IsType<TeamDetails>(AppFixture.Executar(() => Shell.Current.CurrentPage));
                Assert.Contains(f.awayTeamName, AppFixture.Ecra());

                // Two clubs that never met: no head to head (and no alert).
                AbrirDosProximos("SAP", g => Servico<List<Fixture>>("/api/Bet/GetHeadToHead?clubHome=" + g.idcasa + "&clubAway=" + g.idfora).Count == 0);
                AppFixture.Comando("press Jogos");
                Assert.Empty(Itens("ListViewTeamHeadToHead"));
                Assert.NotEmpty(Itens("ListaJogosfora"));
            }
            finally { App._AppLiga = "BSA"; }
        }

        [Fact]
        public void OddsMostraAs24OddsDoJogo()
        {
            var f = AbrirDosProximos();
            AppFixture.Comando("press Jogos");
            var _Ecra = AppFixture.Comando("press Odds");
            Assert.Equal(new[] { Color.WhiteSmoke, Color.Red, Color.WhiteSmoke }, new[] { "_Btn1", "_Btn2", "_Btn3" }.Select(b => Elemento<Button>(b).BackgroundColor));
            var o = Servico<cEntityGameOdds>("/api/Content/GetGameOdds?_GameId=" + f.idExterno);
            var _Esperadas = new object[] { o.home_win, o.draw, o.away_win, o.win_1x, o.win2x, o.win_12, o.more_05, o.more_15, o.more25, o.less_05, o.less_15, o.less_25,
                o.home_winHT, o.drawHT, o.away_winHT, o.win_1xHT, o.win2xHT, o.win_12HT, o.more_05HT, o.more_15HT, o.more25HT, o.less_05HT, o.less_15HT, o.less_25HT };
            string[] _Botoes = { "_BtHomeWin", "_BtDraw", "_BtAwayWin", "_BtHomeOrDraw", "_BtAwayOrDraw", "_BtHomeOrAway", "_BtGoalsMore5", "_BtGoalsMore15", "_BtGoalsMore25", "_BtGoalsLess5", "_BtGoalsLess15", "_BtGoalsLess25" };
            var _Textos = _Botoes.Concat(_Botoes.Select(b => b + "HT")).Select(b => Elemento<Button>(b).Text).ToList();
            for (int i = 0; i < 24; i++)
                Assert.EndsWith(" - " + _Esperadas[i], _Textos[i]);
            Assert.True(_Esperadas.Skip(12).Any(v => (decimal)v != 0));
            Assert.Contains("[X2 - " + o.win2x + "]", _Ecra);
        }

        [Fact]
        public void ClassificacaoPoeALigaDoJogoEAbreATabela()
        {
            try
            {
                App._AppLiga = "BSA";
                AppFixture.Iniciar();
                AppFixture.Comando("tab 2");
                var _Jogos = Itens("ListViewtodaygames");
                int n = _Jogos.FindIndex(g => g.liga != "BSA" && g.idExterno != 0);
                AppFixture.Comando("tap " + (n + 1));
                AppFixture.Comando("press Classificação");
                Assert.Equal(_Jogos[n].liga, App._AppLiga);
                Assert.IsType<Classificacao>(AppFixture.Executar(() => Shell.Current.CurrentPage));
                var _Tabela = Servico<cClassificacao>("/api/Bet/GetMyLeague?league=" + _Jogos[n].liga + "&action=TOTAL");
                Assert.Contains(_Tabela.standings.table[0].team.name, AppFixture.Ecra());
            }
            finally { App._AppLiga = "BSA"; }
        }

        [Fact]
        public void ServidorEmBaixoDaAlertasSemRebentar()
        {
            var f = AbrirDosProximos();
            AppFixture.Comando("back");
            string _Servidor = App._WebService;
            try
            {
                App._WebService = "http://127.0.0.1:9";
                AppFixture.Executar(() => { Shell.Current.Navigation.PushAsync(new GameStatistics(f)); });
                var _Ecra = AppFixture.Ecra();
                App._WebService = _Servidor;
                // The statistics, the league table (from cClassification, which never throws) and the four game lists each tell.
                var _Avisos = AppFixture.Alertas.ToList();
                Assert.Single(_Avisos, a => a.StartsWith("Alert:"));
                Assert.Equal(5, _Avisos.Count(a => a.StartsWith("ATENTION:")));
                Assert.DoesNotContain("! exception", _Ecra);
                Assert.Contains(f.homeTeamName, _Ecra);
                Assert.Empty(Itens("ListViewTeamHeadToHead"));
            }
            finally { App._WebService = _Servidor; }
        }
    }
}
