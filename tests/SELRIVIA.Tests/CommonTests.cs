/*
 * Calls the Common view models directly, without any screen. Each Get method returns 1 after a
 * good call, which fills its collection, and 0 after a failed one. fSemServidor makes a call fail
 * by pointing App._WebService at a local port with no service behind it. It then restores the
 * address, so the tests that follow reach the real server again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using SELRIVIA.Common;
using Xamarin.Essentials;
using Xunit;

namespace SELRIVIA.Tests
{
    // The Common view models against the web service stand-in; a dead port stands for a failed call.
    [Collection("App")]
    public class CommonTests
    {
        static async Task<int> fSemServidor(Func<Task<int>> _Chamada)
        {
            var _Antes = App._WebService;
            App._WebService = "http://127.0.0.1:9";
            // The finally block puts the address back even if the call throws, because
            // App._WebService is static and shared by every test in the collection.
            try { return await _Chamada(); }
            finally { App._WebService = _Antes; }
        }

        [Fact]
        public async Task GetRankingsEncheATabelaEGuardaALiga()
        {
            var _Vm = new RankViewModel();

            // MLS (4) has two conferences: only the first is the table.
            Assert.Equal(1, await _Vm.GetRankings(4, "2023"));
            // Ranks must run 1, 2, 3 and so on up to the row count, in list order.
            Assert.Equal(Enumerable.Range(1, _Vm.Rankings.Count), _Vm.Rankings.Select(r => r.rank));
            Assert.All(_Vm.Rankings, r => Assert.Equal("https://crests.example/" + r.team_id + ".png", r.logo));
            Assert.Equal("Harbor City FC", _Vm.Rankings[0].teamName);
            Assert.True(_Vm.Rankings[0].all.played > 0);

            // The league id is kept even when the call fails.
            Assert.Equal(0, await fSemServidor(() => _Vm.GetRankings(2, "2023")));
            Assert.Empty(_Vm.Rankings);
            // The private static field valores is read by reflection, because the stored league id
            // is only visible there.
            var _Valores = (Dictionary<string, object>)typeof(Preferences)
                .GetField("valores", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Assert.Equal compares as object here, so the value must be stored as a boxed int 2;
            // a long 2 would not match.
            Assert.Equal(2, _Valores["LAST_LEAGUE_ID"]);
        }

        [Fact]
        public async Task GetRunningEventsDaOsJogosAoVivoComEmblemasETempo()
        {
            var _Vm = new RunningEventsViewModel();

            Assert.Equal(1, await _Vm.GetRunningEvents());
            Assert.All(_Vm.RunningEvents, j =>
            {
                Assert.Equal("https://crests.example/" + j.homeTeamId + ".png", j.logogHome);
                Assert.Equal("https://crests.example/" + j.awayTeamId + ".png", j.logogAway);
            });
            // First throws if no game has that status, so the data must include games with HT, FT
            // and 67.
            var _Tempos = _Vm.RunningEvents.ToLookup(j => j.statusShort, j => j.extraTime);
            Assert.Equal("Половина 1-ого тайма", _Tempos["HT"].First());
            Assert.Equal("Конец матча", _Tempos["FT"].First());
            // A numeric status becomes the minute followed by an apostrophe.
            Assert.Equal("67'", _Tempos["67"].First());
        }

        [Fact]
        public async Task EquipaTransferenciasENoticiasEnchemEFalhamVazias()
        {
            var _Equipa = new TeamDetailsViewModel();
            var _Transferencias = new TransfersViewModel();
            var _Noticias = new TrendingFootballMovesViewModel();

            Assert.Equal(1, await _Equipa.GetTeamDetails(101, "2023"));
            Assert.Equal("Pedralva FC", Assert.Single(_Equipa.TeamDetails).name);
            Assert.Equal(1, await _Transferencias.GetTransfers(101));
            Assert.Contains(_Transferencias.League, p => p.team_in == "Pedralva FC" && p.player_name != null);
            Assert.Equal(1, await _Noticias.GetTrendingMoves());
            Assert.All(_Noticias.TrendingFootballMoves, n => Assert.False(string.IsNullOrEmpty(n.title)));
            Assert.NotEmpty(_Noticias.TrendingFootballMoves);

            // Each model was just filled, so the empty lists below show that a failed call clears
            // the earlier data rather than keeping it.
            Assert.Equal(0, await fSemServidor(() => _Equipa.GetTeamDetails(101, "2023")));
            Assert.Equal(0, await fSemServidor(() => _Transferencias.GetTransfers(101)));
            Assert.Equal(0, await fSemServidor(() => _Noticias.GetTrendingMoves()));
            Assert.Empty(_Equipa.TeamDetails);
            Assert.Empty(_Transferencias.League);
            Assert.Empty(_Noticias.TrendingFootballMoves);
        }
    }
}
