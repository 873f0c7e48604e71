/*
 * Lists the current league's players. The constructor starts an async download for App._AppLiga.
 * The result is shaded in alternating row colours, bound to ListViewPlayer, and then checked for
 * emptiness or an error entry. A failed request or bad JSON shows the exception text in an alert,
 * and the finally block clears the busy state in every case.
 */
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
    public partial class DataBasePlayer : ContentPage
    {
        public DataBasePlayer()
        {
            InitializeComponent();
            LoadPlayers(App._AppLiga);
        }

        /// <summary>
        /// Downloads the league's players, shades their rows and binds them to the list. An empty
        /// list, an error entry or a failure is reported with an alert.
        /// </summary>
        private async void LoadPlayers(string _Liga)
        {
            IsBusy = true;
            ActivityIndicatorPlayer.IsRunning = true;
            try
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    var Url = @"https://webservice1.example/api/Content/ListLiguePlayers?_Entidade=" + _Liga + "&_Credencials=YOUR_CREDENTIALS";
                    var content = await client.GetStringAsync(App.fUrl(Url));
                    List<cEntityPlayer> downloadstart = JsonConvert.DeserializeObject<List<cEntityPlayer>>(content);
                    // The index parity picks the colour: rows 0, 2 and 4 are White, and rows 1 and
                    // 3 are #f5f5f5, giving striped rows.
                    for (int i = 0; i < downloadstart.Count(); i++)
                    {
                        if (i % 2 != 0)
                        {
                            downloadstart[i].cBgColor = "#f5f5f5";
                        }
                        else
                        {
                            downloadstart[i].cBgColor = "White";
                        }
                    }
                    // The list is bound before the checks, so an error entry still appears as a
                    // row while its description is alerted.
                    ListViewPlayer.ItemsSource = downloadstart;
                    if (downloadstart.Count() == 0)
                    {
                        await DisplayAlert("ATENTION", "No Results", "OK");
                    }
                    else if (downloadstart[0].cErro)
                    {
                        await DisplayAlert("ATENTION", downloadstart[0].cerrodesc, "OK");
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
