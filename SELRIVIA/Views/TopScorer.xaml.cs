/*
 * Shows a league's top scorers. The constructor picks the page title from App._AppLiga, and from
 * App._AppLang for two leagues. It then starts an asynchronous download of a JSON player list.
 * Each row gets an alternating background before the list is bound to ListViewPlayer. A separate
 * button handler opens a fixed link in a Pagelink page.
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
    public partial class TopScorer : ContentPage
    {
        public TopScorer()
        {
            var _AppLiga = App._AppLiga;

            InitializeComponent();
            // These checks are separate ifs, not else-ifs. A code that matches none of them, such
            // as "MX1" without ES, keeps whatever title the XAML set.
            if (_AppLiga == "CHI")
            {
                this.Title = "China - Super League";
            }
            if (_AppLiga == "PPL")
            {
                this.Title = "Melhores Marcadores";
            }
            if (_AppLiga == "MLS")
            {
                this.Title = "MLS - Top Scorers";
            }
            if (_AppLiga == "BSA")
            {
                this.Title = "Brasil - Serie A - Artilharia";
            }
            if (_AppLiga == "BSB")
            {
                this.Title = "Brasil - Serie B - Artilharia";
            }
            if (_AppLiga == "PSL")
            {
                this.Title = "Melhores Marcadores";
            }
            if (_AppLiga == "PL")
            {
                this.Title = "Top Scorers";
            }
            if (_AppLiga == "PD")
            {
                this.Title = "Top Scorers";
            }
            if (_AppLiga == "ELC")
            {
                this.Title = "Top Scorers";
            }
            if (_AppLiga == "SAP")
            {
                this.Title = "Top Scorers";
            }
            if (_AppLiga == "SA")
            {
                this.Title = "Top Scorers";
            }

            // These checks run after the league table, so a Spanish setting replaces the "Top
            // Scorers" title already given to "PD".
            if (_AppLiga == "PD" && (App._AppLang == "ES"))
            {
                this.Title = "LISTA DE GOLEADORES";
            }

            if (_AppLiga == "MX1" && (App._AppLang == "ES"))
            {
                this.Title = "LISTA DE GOLEADORES";
            }
            // The call is not awaited. The async void method returns at its first await, so the
            // constructor finishes while the download continues.
            LoadTipScorers(_AppLiga);
        }


        /// <summary>
        /// Because the method is async void, exceptions cannot reach the caller. The catch below
        /// turns them into an alert instead.
        /// </summary>
        private async void LoadTipScorers(string _Liga)
        {
            IsBusy = true;
            ActivityIndicatorPlayer.IsRunning = true;
            try
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    var Url = @"https://webservice1.example/api/Content/ListLigueTopScores?_Entidade=" + _Liga + "&_Credencials=YOUR_CREDENTIALS";
                    var content = await client.GetStringAsync(App.fUrl(Url));
                    // If the response body is the JSON literal null, deserialization yields null
                    // and Count() throws, which ends in the catch alert.
                    List<cEntityPlayer> downloadstart = JsonConvert.DeserializeObject<List<cEntityPlayer>>(content);
                    for (int i = 0; i < downloadstart.Count(); i++)
                    {
                        // Indexes start at zero, so rows 0, 2 and 4 get "White" and rows 1, 3 and
                        // 5 get "#f5f5f5".
                        if (i % 2 != 0)
                        {
                            downloadstart[i].cBgColor = "#f5f5f5";
                        }
                        else
                        {
                            downloadstart[i].cBgColor = "White";
                        }
                    }
                    ListViewPlayer.ItemsSource = downloadstart;
                    // An empty list is still bound, which replaces any earlier rows before the
                    // alert appears.
                    if (downloadstart.Count() == 0)
                    {
                        await DisplayAlert("ATENTION", "No Results", "OK");
                    }
                }
            }
            catch (Exception ex)
            {
                var _mensagem = ex.ToString();
                await DisplayAlert("ATENÇÃO", _mensagem, "OK");
                ActivityIndicatorPlayer.IsRunning = false;
            }
            finally
            {
                // The finally block runs after both success and failure, so the busy flag and
                // indicator are always reset.
                IsBusy = false;
                ActivityIndicatorPlayer.IsRunning = false;
            }

        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            string _formLinkUrl = " https://partner.example/";
            // The push onto the navigation stack is not awaited.
            Navigation.PushAsync(new Pagelink(_formLinkUrl));
        }
    }
}
