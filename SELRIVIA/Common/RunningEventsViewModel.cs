/*
 * Loads the fixtures now in play from the football API into an observable list, adding each game's
 * two team logos and a status text before it is shown; GetRunningEvents returns 0 when the
 * download yields null and 1 otherwise.
 */
using SELRIVIA.Pages;
using SELRIVIA.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Common
{
    public class RunningEventsViewModel
    {
        public ObservableCollection<Football> RunningEvents { get; set; } = new ObservableCollection<Football>();

        public async Task<int> GetRunningEvents()
        {
            RunningEvents.Clear();

            string base_url = "https://api-football-v1.p.rapidapi.com/v2/fixtures/live";
            IEnumerable<Football> board = await Download.GetDataFromFootballApi<FootballModel>(base_url);
            if (board == null) return 0;

            foreach (Football game in board)
            {
                game.logogHome = Download.GetTeamLogo(game.homeTeamId);
                game.logogAway = Download.GetTeamLogo(game.awayTeamId);

                // Half time and full time get fixed texts; any other status code gets an
                // apostrophe appended, so "45" shows as "45'".
                if (game.statusShort.Equals("HT"))
                    game.extraTime = "Половина 1-ого тайма";
                else if (game.statusShort.Equals("FT"))
                    game.extraTime = "Конец матча";
                else game.extraTime = game.statusShort + "'";

                RunningEvents.Add(game);
            }
            return 1;
        }
    }
}
