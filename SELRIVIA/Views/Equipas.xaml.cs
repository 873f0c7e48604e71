/*
 * Lists the current league's teams and opens a team's details on selection. The constructor starts
 * an async download for App._AppLiga. The rows are shaded alternately, bound to ListViewTeams, and
 * then checked for an empty list or an error in the first entry. Selecting a row pushes the
 * TeamDetails page for that team's id, then clears the selection so the same team can be picked
 * again.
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
    public partial class Equipas : ContentPage
    {
        public Equipas()
        {
            InitializeComponent();
            LoadTeams(App._AppLiga);
        }

        /// <summary>
        /// Downloads the league's teams, shades their rows and binds them to the list. An empty
        /// list, an error entry or a failure is reported with an alert.
        /// </summary>
        private async void LoadTeams(string _Liga)
        {
            IsBusy = true;
            ActivityIndicatorTeams.IsRunning = true;
            try
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    var Url = @"https://webservice1.example/api/Content/ListLigueTeams?_Entidade=" + _Liga + "&_Credencials=YOUR_CREDENTIALS";
                    var content = await client.GetStringAsync(App.fUrl(Url));
                    List<cEntityTeams> downloadstart = JsonConvert.DeserializeObject<List<cEntityTeams>>(content);
                    // The index parity picks the colour: with three teams, rows 0 and 2 are White
                    // and row 1 is #f5f5f5.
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
                    ListViewTeams.ItemsSource = downloadstart;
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
                ActivityIndicatorTeams.IsRunning = false;
            }
        }

        private async void ListViewTeams_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing SelectedItem below raises this event again with an empty selection.
            if (e.CurrentSelection.Count > 0)
            {
                cEntityTeams _team = (cEntityTeams)e.CurrentSelection[0];
                // PushAsync is awaited, so the selection is cleared only after the details page
                // has been pushed.
                await Navigation.PushAsync(new TeamDetails(_team.team_id), true);
                // Without clearing, tapping the same team again would not change the selection and
                // would raise no event.
                ListViewTeams.SelectedItem = null;
            }
        }
    }
}
