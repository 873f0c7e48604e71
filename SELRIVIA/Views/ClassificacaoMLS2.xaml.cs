/*
 * Shows an MLS Western Conference standings table, fetched as JSON from a web service and bound to
 * a list on the page. The constructor picks a title and localized captions from App._AppLiga and
 * App._AppLang, sizes the grid to the screen width, and then starts the first load with action
 * TOTAL. The All, Home and Away buttons highlight themselves and reload with their own action.
 * LoadClassification adds stripe and recent-result colours to each row before binding. Tapping a
 * row opens that team's details, and the Games button opens a separate games page.
 */
using System;
using System.Linq;
using System.Net.Http;
using MarcTron.Plugin.Controls;
using SELRIVIA.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views
{
	public partial class ClassificacaoMLS2 : ContentPage
	{
        /// <summary>
        /// League code copied once from App._AppLiga in the constructor; the Home, All and Away
        /// handlers pass it to LoadClassification as its league argument.
        /// </summary>
        private string _WrkLiga;

        /// <summary>
        /// Both counters are set on each successful load: the number of table rows, and the
        /// playedGames of the row at index 1.
        /// </summary>
        int _TotalTeams;
        int _CurrentDay;
        
        public ClassificacaoMLS2 ()
		{
			InitializeComponent ();

            _WrkLiga = App._AppLiga;

            // The league checks are separate ifs, not else-ifs, so a later match overwrites an
            // earlier one. The PD plus ES check comes last so its Spanish title replaces "Spain -
            // La Liga". The title assignment just before the first load runs after all of these,
            // so it is the title the page finally shows.
            if (_WrkLiga == "PL")
            {
                this.Title = "England - Premier League";

            }

            if (_WrkLiga == "PPL")
            {
                this.Title = "Portugal - Liga Bwin";
                // For PPL and PSL this caption only lasts if App._AppLang is none of PT, EN or ES,
                // because the language blocks below set _BtnHome.Text again.
                _BtnHome.Text = "Casa";
            }

            if (_WrkLiga == "PSL")
            {
                this.Title = "Portugal - Liga 2";
                _BtnHome.Text = "Casa";
            }

            if (_WrkLiga == "ELC")
            {
                this.Title = "England - Championship";
            }

            if (_WrkLiga == "BSA")
            {
                this.Title = "Brasil - Serie A";
            }

            if (_WrkLiga == "PD")
            {
                this.Title = "Spain - La Liga";
            }

            if (_WrkLiga == "BL1")
            {
                this.Title = "Germany - Bundesliga";
            }

            if (_WrkLiga == "SA")
            {
                this.Title = "Italy - Serie A";
            }

            if (_WrkLiga == "BSB")
            {
                this.Title = "Brasil - Serie B";
            }

            if (_WrkLiga == "MLS")
            {
                this.Title = "USA - MLS";
            }

            if (_WrkLiga == "SAP")
            {
                this.Title = "Saudi Pro League";
            }

            if (_WrkLiga == "PD" && App._AppLang == "ES")
            {
                this.Title = "España - La Liga";
            }

            #region JagRange
            // Width is in physical pixels and Density is the scale factor. Dividing them gives
            // device-independent units, which is what WidthRequest expects. For example, 1080 px
            // at density 2.75 gives about 392.7.
            var displayInfo = DeviceDisplay.MainDisplayInfo;
            var width = displayInfo.Width;
            var density = displayInfo.Density;

            var SizeForm = width / density;
            #endregion

            // The initial highlight marks All as selected, which matches the TOTAL load started at
            // the end of the constructor.
            _BtnAll.BackgroundColor = Color.DeepSkyBlue;
            _BtnHome.BackgroundColor = Color.WhiteSmoke;
            _BtnAway.BackgroundColor = Color.WhiteSmoke;
            _BtnGames.BackgroundColor = Color.WhiteSmoke;

            _BtnAll.TextColor = Color.White;
            _BtnHome.TextColor = Color.Black;
            _BtnAway.TextColor = Color.Black;
            _BtnGames.TextColor = Color.Black;

            GClassifica.WidthRequest = SizeForm;
            ListViewGames.WidthRequest = SizeForm;
            
            // When the language is PT, only the button texts change here. The grid headers keep
            // whatever text the XAML gives them.
            if (App._AppLang == "PT")
            {
                _BtnAll.Text = "Tudo";
                _BtnHome.Text = "Casa";
                _BtnAway.Text = "Fora";
                _BtnGames.Text = "Jogos";
            }

            if (App._AppLang == "EN")
            {
                _BtnAll.Text = "All";
                _BtnHome.Text = "Home";
                _BtnAway.Text = "Away";
                _BtnGames.Text = "Games";

                _GridTeam.Text = "Teams";
                _GridGames.Text = "G";
                _GridWins.Text = "W";
                _GridDraw.Text = "D";
                _GridLoose.Text = "L";
                _GridGoals.Text = "Gols";
            }

            if (App._AppLang == "ES")
            {
                _BtnAll.Text = "Todos";
                _BtnHome.Text = "En Casa";
                _BtnAway.Text = "Fuera";
                _BtnGames.Text = "Partidos";

                _GridTeam.Text   = "Equipos";
                _GridGames.Text  = "J";
                _GridWins.Text   = "G";
                _GridDraw.Text   = "E";
                _GridLoose.Text  = "P";
                _GridGoals.Text  = "Goles";
            }

            this.Title = "MLS - WESTERN CONFERENCE";
            // LoadClassification is async void, so the constructor returns at once and the page
            // appears while the request is still running.
            LoadClassification("MLSW", "TOTAL");
        }

        /// <summary>
        /// Shows the loading overlay, downloads the standings for _Action, decorates each row and
        /// binds the list. Any failure in the request, in deserialization, or in indexing the table
        /// is caught and shown in an alert. The finally block hides the overlay on both paths. Taps
        /// made while a load is running start another load, and whichever finishes last sets
        /// ItemsSource.
        /// </summary>
        private async void LoadClassification(string _Liga, string _Action)
        {
            IsBusy = true;

            _Loading.IsVisible = true;
            ActivityIndicator1.IsRunning = true;

            try
            {
                // The using block disposes the client after each call, so every load creates a new
                // HttpClient.
                using (HttpClient client = new HttpClient())
                {
                    // The league query value is written into the URL as MLSW, and only _Action is
                    // appended. _Liga does not take part in building the request.
                    string url = "https://webservice.example/api/Bet/GetMyLeagueMLS?league=MLSW&action=" + _Action;

                    string result = await client.GetStringAsync(App.fUrl(url));
                    cClassificacao _MyLeagueMatches = JsonConvert.DeserializeObject<cClassificacao>(result);

                    _TotalTeams = _MyLeagueMatches.standings.table.Count();
                    // This reads index 1, the second row. A table with fewer than two rows throws
                    // here and ends in the catch block's alert.
                    _CurrentDay = _MyLeagueMatches.standings.table[1].playedGames;

                    for (int i = 0; i < _MyLeagueMatches.standings.table.Count(); i++)
                    {
                        // Rows alternate by index: odd rows such as i = 1 and i = 3 get the light
                        // grey "#f5f5f5", while even rows such as i = 0 get "White".
                        if (i % 2 != 0)
                        {
                            _MyLeagueMatches.standings.table[i].cBgColor = "#f5f5f5";
                            _MyLeagueMatches.standings.table[i].cFrColor = "Black";
                        }
                        else
                        {
                            _MyLeagueMatches.standings.table[i].cBgColor = "White";
                            _MyLeagueMatches.standings.table[i].cFrColor = "White";
                        }

                        // Each of the six last_N results is mapped the same way: "W" gives Green,
                        // "L" gives Red and "D" gives Orange. Any other value, including null,
                        // leaves that row's cBgColorGameN as it was after deserialization.
                        if (_MyLeagueMatches.standings.table[i].last_1 == "W")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame1 = "Green";
                        }
                        if (_MyLeagueMatches.standings.table[i].last_1 == "L")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame1 = "Red";
                        }
                        if (_MyLeagueMatches.standings.table[i].last_1 == "D")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame1 = "Orange";
                        }

                        if (_MyLeagueMatches.standings.table[i].last_2 == "W")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame2 = "Green";
                        }
                        if (_MyLeagueMatches.standings.table[i].last_2 == "L")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame2 = "Red";
                        }
                        if (_MyLeagueMatches.standings.table[i].last_2 == "D")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame2 = "Orange";
                        }

                        if (_MyLeagueMatches.standings.table[i].last_3 == "W")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame3 = "Green";
                        }
                        if (_MyLeagueMatches.standings.table[i].last_3 == "L")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame3 = "Red";
                        }
                        if (_MyLeagueMatches.standings.table[i].last_3 == "D")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame3 = "Orange";
                        }

                        if (_MyLeagueMatches.standings.table[i].last_4 == "W")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame4 = "Green";
                        }
                        if (_MyLeagueMatches.standings.table[i].last_4 == "L")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame4 = "Red";
                        }
                        if (_MyLeagueMatches.standings.table[i].last_4 == "D")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame4 = "Orange";
                        }

                        if (_MyLeagueMatches.standings.table[i].last_5 == "W")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame5 = "Green";
                        }
                        if (_MyLeagueMatches.standings.table[i].last_5 == "L")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame5 = "Red";
                        }
                        if (_MyLeagueMatches.standings.table[i].last_5 == "D")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame5 = "Orange";
                        }

                        if (_MyLeagueMatches.standings.table[i].last_6 == "W")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame6 = "Green";
                        }
                        if (_MyLeagueMatches.standings.table[i].last_6 == "L")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame6 = "Red";
                        }
                        if (_MyLeagueMatches.standings.table[i].last_6 == "D")
                        {
                            _MyLeagueMatches.standings.table[i].cBgColorGame6 = "Orange";
                        }
                    }

                    // The rows are bound only after all their colour fields are set, so the list
                    // never shows undecorated rows.
                    ListViewGames.ItemsSource = _MyLeagueMatches.standings.table;
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                ActivityIndicator1.IsRunning = false;

                _Loading.IsVisible = false;

                // The alert shows the whole exception text, including the stack trace, not just
                // the message.
                String _AppErrorMsg = ex.ToString();
                await DisplayAlert("ATENÇÃO", _AppErrorMsg, "OK");
                ActivityIndicator1.IsRunning = false;
            }
            finally
            {
                // This runs after the catch block as well, so the busy state and the overlay are
                // cleared whether or not the load succeeded.
                IsBusy = false;
                ActivityIndicator1.IsRunning = false;

                _Loading.IsVisible = false;
            }
        }

        #region Buttons
        /// <summary>
        /// Each filter handler first sets all four buttons to the unselected look, then marks its
        /// own button, so exactly one button stays highlighted. It then reloads the table with its
        /// action.
        /// </summary>
        private void _BtnHome_Clicked(object sender, EventArgs e)
        {
            _BtnAll.BackgroundColor = Color.WhiteSmoke;
            _BtnAll.TextColor = Color.Black;

            _BtnHome.BackgroundColor = Color.DeepSkyBlue;
            _BtnHome.TextColor = Color.White;

            _BtnAway.BackgroundColor = Color.WhiteSmoke;
            _BtnAway.TextColor = Color.Black;

            _BtnGames.BackgroundColor = Color.WhiteSmoke;
            _BtnGames.TextColor = Color.Black;

            LoadClassification(_WrkLiga, "HOME");
        }

        private void _BtnAll_Clicked(object sender, EventArgs e)
        {
            _BtnAll.BackgroundColor = Color.DeepSkyBlue;
            _BtnAll.TextColor = Color.White;

            _BtnHome.BackgroundColor = Color.WhiteSmoke;
            _BtnHome.TextColor = Color.Black;

            _BtnAway.BackgroundColor = Color.WhiteSmoke;
            _BtnAway.TextColor = Color.Black;

            _BtnGames.BackgroundColor = Color.WhiteSmoke;
            _BtnGames.TextColor = Color.Black;

            LoadClassification(_WrkLiga, "TOTAL");
        }

        private void _BtnAway_Clicked(object sender, EventArgs e)
        {
            _BtnAll.BackgroundColor = Color.WhiteSmoke;
            _BtnAll.TextColor = Color.Black;

            _BtnHome.BackgroundColor = Color.WhiteSmoke;
            _BtnHome.TextColor = Color.Black;

            _BtnAway.BackgroundColor = Color.DeepSkyBlue;
            _BtnAway.TextColor = Color.White;

            _BtnGames.BackgroundColor = Color.WhiteSmoke;
            _BtnGames.TextColor = Color.Black;

            LoadClassification(_WrkLiga, "AWAY");
        }

        private async void _BtnGames_Clicked(object sender, EventArgs e)
        {
            // Opens LeagueGames without any arguments and leaves the button highlight unchanged.
            await Navigation.PushAsync(new LeagueGames());
        }

        private void _BtnTop_Clicked(object sender, EventArgs e)
        {
            
        }
        #endregion

        /// <summary>
        /// Only the first selected item is used, and it is cast to Table, the row type bound by
        /// LoadClassification. The page opens TeamDetails with that team's id.
        /// </summary>
        private async void ListViewGames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.CurrentSelection.Count > 0)
            {
                var _Team = ((Table)e.CurrentSelection[0]);
                await Navigation.PushAsync(new TeamDetails(_Team.team.id));

                // Clearing the selection lets the same row be tapped again. The selection change
                // this causes arrives with an empty CurrentSelection, which the Count check skips,
                // so it does not open a second page.
                ListViewGames.SelectedItem = null;
            }
        }
    }
}
