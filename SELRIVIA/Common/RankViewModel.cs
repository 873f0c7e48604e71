/*
 * Fetches one season's league table from the football API into an observable list for bound views;
 * GetRankings also records the league as the last one used and returns 1 on success, 0 when the
 * download yields null.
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
    public class RankViewModel
    {
        public ObservableCollection<Ranking> Rankings { get; set; } = new ObservableCollection<Ranking>();

        public async Task<int> GetRankings(int leagueId, string year)
        {
            Rankings.Clear();
            // Saved before the download, so it is kept even when the fetch fails.
            Preferences.Set(Constant.LAST_LEAGUE_ID, leagueId);
            string url = "https://api-football-v1.p.rapidapi.com/v2/leagueTable/" + year + "/" + leagueId;
            IEnumerable<Ranking> rankingList = await Download.GetDataFromFootballApi<RankingsModel>(url);
            if (rankingList == null) return 0;

            foreach (Ranking team in rankingList)
            {
                Rankings.Add(team);
            }
            return 1;
        }
    }
}
