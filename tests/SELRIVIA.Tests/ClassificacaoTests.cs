/*
 * Drives the app through text commands such as "tab 4", "press X", "tap N" and "back", and checks
 * the league tables against the rows bound to the page. Linhas reads those rows, and Iniciar picks
 * the league before starting. Every test runs on the one shared App fixture. Tests that change the
 * static App._AppLiga restore "BSA" in finally, so later tests still start on that league.
 */
using System.Collections.Generic;
using System.Linq;
using SELRIVIA.Models;
using Xamarin.Forms;
using Xunit;

namespace SELRIVIA.Tests
{
    [Collection("App")]
    public class ClassificacaoTests
    {
        static List<T> Elementos<T>() where T : Element => AppFixture.Elementos<T>();

        /// <summary>
        /// Takes the first CollectionView on the current page and copies its ItemsSource as Table
        /// rows. It throws if the page has no CollectionView or its source holds other types.
        /// </summary>
        static List<Table> Linhas() => ((IEnumerable<Table>)Elementos<CollectionView>()[0].ItemsSource).ToList();

        static string Iniciar(string _Liga)
        {
            // Set before AppFixture.Iniciar so that the app started there sees the new league.
            App._AppLiga = _Liga;
            return AppFixture.Iniciar();
        }

        [Fact]
        public void TabelaListradaComFormaETudoCasaForaRecarregam()
        {
            try
            {
                Iniciar("BSA");
                var _Ecra = AppFixture.Comando("tab 4");
                Assert.Contains("Brasil - Serie A", _Ecra);
                var _Total = Linhas();
                Assert.True(_Total.Count >= 2);
                Assert.Contains(" 1 | ", _Ecra);
                Assert.Contains(_Total[0].team.name, _Ecra);
                var _Cores = new Dictionary<string, string> { ["W"] = "Green", ["L"] = "Red", ["D"] = "Orange" };
                for (int i = 0; i < _Total.Count; i++)
                {
                    var t = _Total[i];
                    // Rows alternate colours by index: row 0 is White, row 1 is #f5f5f5, row 2 is
                    // White again.
                    Assert.Equal(i % 2 != 0 ? "#f5f5f5" : "White", t.cBgColor);
                    Assert.Equal(t.won + t.draw + t.lost, t.playedGames);
                    // A win is worth 3 and a draw 1, so 5 wins, 2 draws and 4 losses give 17
                    // points in 11 games.
                    Assert.Equal(3 * t.won + t.draw, t.points);
                    // The table must be ordered by points, from highest to lowest.
                    if (i > 0) Assert.True(_Total[i - 1].points >= t.points);
                    // A result code other than W, L or D throws KeyNotFoundException here, which
                    // also fails the test.
                    Assert.Equal(_Cores[t.last_1], t.cBgColorGame1);
                    Assert.Equal(_Cores[t.last_2], t.cBgColorGame2);
                    Assert.Equal(t.last_1, t.result_1);
                }

                AppFixture.Comando("press MANDANTE");
                // ToDictionary throws on a repeated team id, so this also checks that each team
                // appears once.
                var _Casa = Linhas().ToDictionary(t => t.team.id);
                AppFixture.Comando("press VISITANTE");
                var _Fora = Linhas().ToDictionary(t => t.team.id);
                Assert.All(_Total, t => Assert.Equal(t.playedGames, _Casa[t.team.id].playedGames + _Fora[t.team.id].playedGames));
                // At least one team must differ from its full total, which shows the home filter
                // really changed the rows.
                Assert.Contains(_Total, t => _Casa[t.team.id].playedGames != t.playedGames);

                AppFixture.Comando("press TUDO");
                Assert.Equal(_Total.Select(t => t.playedGames), Linhas().Select(t => t.playedGames));
            }
            finally { App._AppLiga = "BSA"; }
        }

        [Fact]
        public void ToqueAbreAEquipaEJogosAbreAsRodadas()
        {
            Iniciar("BSA");
            AppFixture.Comando("tab 4");
            // Row index 1 is the row that the 1-based "tap 2" opens.
            var _Equipa = Linhas()[1].team.name;
            var _Ecra = AppFixture.Comando("tap 2");
            Assert.Contains("title: " + _Equipa, _Ecra);
            Assert.IsType<Views.TeamDetails>(AppFixture.Executar(() => Shell.Current.CurrentPage));

            AppFixture.Comando("back");
            _Ecra = AppFixture.Comando("press JOGOS");
            Assert.IsType<Views.LeagueGames>(AppFixture.Executar(() => Shell.Current.CurrentPage));
            Assert.Contains("Rodada", _Ecra);
        }

        [Fact]
        public void MLSMostraCadaConferenciaComOsSeusBotoesEToques()
        {
            try
            {
                Iniciar("MLS");
                var _Vistas = new List<int>();
                foreach (var (_Tab, _Titulo) in new[] { ("tab 6", "MLS - ESTERN CONFERENCE"), ("tab 7", "MLS - WESTERN CONFERENCE") })
                {
                    Assert.Contains("title: " + _Titulo, AppFixture.Comando(_Tab));
                    var _Total = Linhas();
                    // Teams already seen in the other conference must not reappear in this one.
                    Assert.Empty(_Vistas.Intersect(_Total.Select(t => t.team.id)));
                    _Vistas.AddRange(_Total.Select(t => t.team.id));
                    AppFixture.Comando("press MANDANTE");
                    var _Casa = Linhas();
                    Assert.Contains(_Casa, t => t.playedGames < _Total.Single(x => x.team.id == t.team.id).playedGames);

                    Assert.Contains("title: " + _Casa[0].team.name, AppFixture.Comando("tap 1"));
                    Assert.IsType<Views.TeamDetails>(AppFixture.Executar(() => Shell.Current.CurrentPage));
                    AppFixture.Comando("back");
                    AppFixture.Comando("press JOGOS");
                    Assert.IsType<Views.LeagueGames>(AppFixture.Executar(() => Shell.Current.CurrentPage));
                    // Returns from the games page to the conference table before the next tab.
                    AppFixture.Comando("back");
                }
            }
            finally { App._AppLiga = "BSA"; }
        }

        [Fact]
        public void ErroDoServidorMostraOAlertaEParaOSpinner()
        {
            try
            {
                Iniciar("CHI");
                AppFixture.Comando("tab 4");
                // Alertas stores each alert as "Title: Message", so one string holds both the
                // title and the exception name.
                Assert.Contains(AppFixture.Alertas, a => a.Contains("ATENÇÃO") && a.Contains("NullReferenceException"));
                // An ItemsSource of null counts as empty.
                Assert.Empty(Elementos<CollectionView>()[0].ItemsSource?.Cast<object>() ?? new object[0]);
                Assert.All(Elementos<ActivityIndicator>(), a => Assert.False(a.IsRunning));
                // Each layout that holds a spinner must be hidden once the failed load ends.
                Assert.All(Elementos<StackLayout>().Where(s => s.Children.OfType<ActivityIndicator>().Any()), s => Assert.False(s.IsVisible));
            }
            finally { App._AppLiga = "BSA"; }
        }
    }
}
