/*
 * Loads sports top headlines from the news service into an observable list of articles for bound
 * views; GetTrendingMoves returns 1 on success and 0 when the download yields null.
 */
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
    public class TrendingFootballMovesViewModel
    {
        public ObservableCollection<Item> TrendingFootballMoves { get; set; } = new ObservableCollection<Item>();



        public async Task<int> GetTrendingMoves()
        {
            // Cleared first, so a failed fetch leaves the list empty rather than stale.
            TrendingFootballMoves.Clear();
            string base_url = "http://newsapi.org/v2/top-headlines?category=sports&apiKey=YOUR_NEWSAPI_KEY";
            IEnumerable<Item> feedList = await Download.GetData<FootballFeedsModel>(base_url);
            if (feedList == null) return 0;

            foreach (Item article in feedList)
            {
                TrendingFootballMoves.Add(article);
            }
            return 1;
        }


    }
}
