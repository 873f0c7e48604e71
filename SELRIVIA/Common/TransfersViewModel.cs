/*
 * Fetches a team's transfers from a transfer-market web API and copies them into the observable
 * League list, which raises a change event as it empties and refills. Since the list is cleared
 * before the request, a caller reading League during the await sees it empty.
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
    public class TransfersViewModel
    {
        public ObservableCollection<Player> League { get; set; } = new ObservableCollection<Player>();

        /// <summary>
        /// Clears the list before the request; returns 0 when the download gives null, 1 otherwise,
        /// even for an empty list.
        /// </summary>
        public async Task<int> GetTransfers(int teamId)
        {
            League.Clear();

            // With teamId 42 the query ends in teamid=42.
            string base_url = "https://api-transfermarket.p.rapidapi.com/transfers?teamid=" + teamId;
            IEnumerable<Player> transferList = await Download.GetDataFromFootballApi<TransfersModel>(base_url);
            if (transferList == null) return 0;

            // Adding players one at a time gives observers one change event per player.
            foreach (Player transfer in transferList)
            {
                League.Add(transfer);
            }
            return 1;
        }
    }
}
