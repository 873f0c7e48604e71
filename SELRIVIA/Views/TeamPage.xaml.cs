using System;
using System.Collections.Generic;
using System.Linq;
using SELRIVIA.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamPage : ContentPage
    {
        /// <summary>
        /// The club's squad, opened by the players button of TeamDetails with the club's id and
        /// name.
        /// </summary>
        public TeamPage(int clubId, string clubName)
        {
            InitializeComponent();
            Title = clubName;
            LoadSquad(clubId);
        }

        /// <summary>
        /// Downloads the club with its squad, shades the rows and binds the squad to the list. An
        /// empty squad or an error is reported with an alert.
        /// </summary>
        private async void LoadSquad(int _Club)
        {
            IsBusy = true;
            ActivityIndicatorPlayer.IsRunning = true;
            try
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    var Url = @"https://webservice.example/api/Bet/GetLocalClubData?_TeamId=" + _Club;
                    var content = await client.GetStringAsync(App.fUrl(Url));
                    teams_update downloadstart = JsonConvert.DeserializeObject<teams_update>(content);
                    for (int i = 0; i < downloadstart.squad.Count(); i++)
                    {
                        if (i % 2 != 0)
                        {
                            downloadstart.squad[i].cBgColor = "#f5f5f5";
                        }
                        else
                        {
                            downloadstart.squad[i].cBgColor = "White";
                        }
                    }
                    ListViewPlayer.ItemsSource = downloadstart.squad;
                    if (downloadstart.squad.Count() == 0)
                    {
                        await DisplayAlert("ATENTION", "No Results", "OK");
                    }
                }
            }
            catch (Exception ex)
            {
                var _mensagem = ex.ToString();
                await DisplayAlert("ATENÇÃO", _mensagem, "OK");
            }
            finally
            {
                IsBusy = false;
                ActivityIndicatorPlayer.IsRunning = false;
            }
        }
    }
}
