/*
 * Fetches details of one team for a season from the football API and copies them into an
 * observable list for bound views; GetTeamDetails returns 1 on success and 0 when the download
 * yields null.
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
    public class TeamDetailsViewModel
    {
        public ObservableCollection<TeamDetails> TeamDetails { get; set; } = new ObservableCollection<TeamDetails>();

        public async Task<int> GetTeamDetails(int teamId, string year)
        {
            TeamDetails.Clear();

            // Team id comes before year here, so team 33 and "2019" give .../teams/team/33/2019.
            string base_url = "https://api-football-v1.p.rapidapi.com/v2/teams/team/" + teamId + "/" + year;
            IEnumerable<TeamDetails> teamInfoList = await Download.GetDataFromFootballApi<TeamDetailsModel>(base_url);
            if (teamInfoList == null) return 0;

            foreach (TeamDetails team in teamInfoList)
            {
                TeamDetails.Add(team);
            }
            return 1;
        }
    }
}
