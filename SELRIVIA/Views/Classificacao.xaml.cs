/*
 * Shows a football league standings table for the league code held in App._AppLiga, with the page
 * title and labels chosen by that code and by App._AppLang. The constructor sets the title, button
 * and header texts, and list widths, then loads the overall table. The All, Home and Away buttons
 * highlight themselves and reload the table with the action TOTAL, HOME or AWAY.
 * LoadClassification fetches JSON, deserializes it into cClassificacao, sets row and recent-form
 * colors on each row, and binds the rows to ListViewGames. Tapping or selecting a row opens
 * TeamDetails for that team's id, and the Games button opens LeagueGames.
 */
using System;
using System.Linq;
using System.Net.Http;
using SELRIVIA.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views
{
	public partial class Classificacao : ContentPage
	{
		/// <summary>
		/// League code copied once from App._AppLiga in the constructor and reused by every button
		/// reload, so a later change to App._AppLiga does not affect this page.
		/// </summary>
		private string _WrkLiga;
		/// <summary>
		/// Number of rows in the most recently loaded table.
		/// </summary>
		private int _TotalTeams;
		/// <summary>
		/// Games played by the row at index 1 of the most recently loaded table.
		/// </summary>
		private int _CurrentDay;


		/// <summary>
		/// The order of steps matters for _BtnHome: the league chain sets "Casa" for PPL and PSL,
		/// but the language blocks that follow overwrite it when _AppLang is PT, EN or ES. A league
		/// code matching no branch leaves the title unset.
		/// </summary>
		public Classificacao()
		{
            InitializeComponent();
            _WrkLiga = App._AppLiga;
            if (_WrkLiga == "PL")
            {
                this.Title = "England - Premier League";
            }
            else if (_WrkLiga == "PPL")
            {
                this.Title = "Portugal - Liga Bwin";
                _BtnHome.Text = "Casa";
            }
            else if (_WrkLiga == "PSL")
            {
                this.Title = "Portugal - Liga 2";
                _BtnHome.Text = "Casa";
            }
            else if (_WrkLiga == "ELC")
            {
                this.Title = "England - Championship";
            }
            else if (_WrkLiga == "BSA")
            {
                this.Title = "Brasil - Serie A";
            }
            else if (_WrkLiga == "PD")
            {
                this.Title = "Spain - La Liga";
            }
            else if (_WrkLiga == "BL1")
            {
                this.Title = "Germany - Bundesliga";
            }
            else if (_WrkLiga == "SA")
            {
                this.Title = "Italy - Serie A";
            }
            else if (_WrkLiga == "BSB")
            {
                this.Title = "Brasil - Serie B";
            }
            else if (_WrkLiga == "MLS")
            {
                this.Title = "USA - MLS";
            }
            else if (_WrkLiga == "SAP")
            {
                this.Title = "Saudi Pro League";
            }
            // Runs after the chain, so the Spanish title replaces the English one for PD only when
            // the language is ES.
            if (_WrkLiga == "PD")
            {
                if (App._AppLang == "ES")
                {
                   this.Title = "España - La Liga";
                }
            }

            //definição da largura do listview

            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            var width = mainDisplayInfo.Width;
            var density = mainDisplayInfo.Density;
            // Converts pixels to device-independent units: 1080 pixels at density 3 gives 360,
            // which both lists then request as their width.
            var ScreenWidth = width / density;

            // The initial highlight on All matches the TOTAL load at the end of the constructor.
            _BtnAll.BackgroundColor = Color.DeepSkyBlue;
            _BtnHome.BackgroundColor = Color.WhiteSmoke;
            _BtnAway.BackgroundColor = Color.WhiteSmoke;
            _BtnGames.BackgroundColor = Color.WhiteSmoke;
            _BtnAll.TextColor = Color.White;
            _BtnHome.TextColor = Color.Black;
            _BtnAway.TextColor = Color.Black;
            _BtnGames.TextColor = Color.Black;
            GClassifica.WidthRequest = ScreenWidth;
            ListViewGames.WidthRequest = ScreenWidth;
            // PT changes only the button texts, so the grid headers keep their XAML values; EN and
            // ES also rename the column headers.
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
                _GridTeam.Text = "Equipos";
                _GridGames.Text = "J";
                _GridWins.Text = "G";
                _GridDraw.Text = "E";
                _GridLoose.Text = "P";
                _GridGoals.Text = "Goles";

            }

            // LoadClassification is async void and is not awaited, so the constructor returns
            // before the data arrives while the loading overlay shows.
            LoadClassification(_WrkLiga, "TOTAL");

        }

        private async void ListViewGames_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Rows in this list are the Table objects bound in LoadClassification, so the cast
            // matches them.
            var item = (Table)e.Item;
            var TeamId = item.team.id;
            await this.Navigation.PushAsync(new TeamDetails(TeamId), true);
        }

        private void ListViewGames_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            
        }

        /// <summary>
        /// Shows the loading overlay, requests standings for the league and action, then colors the
        /// rows. Any exception, whether from the network, the JSON, or indexing, goes to an alert
        /// and leaves the previous ItemsSource in place. Overlapping calls from quick button taps
        /// can finish in any order, and whichever finishes last sets the rows.
        /// </summary>
        private async void LoadClassification(string _Liga, string _Action)
        {

            IsBusy = true;
            _Loading.IsVisible = true;
            ActivityIndicator1.IsRunning = true;
            try
            {
            // A new HttpClient is created and disposed on each load.
            using (var client = new HttpClient())
            {
                   
                    string URL_WS = "https://webservice1.standings.example/api/Bet/GetMyLeague?league=" + _Liga + "&action=" + _Action;
                    var content = await client.GetStringAsync(App.fUrl(URL_WS));
                    var _wsJson = JsonConvert.DeserializeObject<cClassificacao>(content);
                    _TotalTeams = _wsJson.standings.table.Count();
                    _CurrentDay = _wsJson.standings.table[1].playedGames;
                    for (int i = 0; i < _wsJson.standings.table.Count(); i++)
                    {
                        // Striping by index: even rows (0, 2, 4) get White, odd rows (1, 3, 5) get
                        // #f5f5f5.
                        if (i % 2 != 0)
                        {
                            _wsJson.standings.table[i].cBgColor = "#f5f5f5";
                            _wsJson.standings.table[i].cFrColor = "Black";
                        }
                        else
                        {
                            _wsJson.standings.table[i].cBgColor = "White";
                            _wsJson.standings.table[i].cFrColor = "White";
                        }

                        // Each of the six last-result fields maps W to Green, L to Red and D to
                        // Orange. Any other value, including null, leaves that game's color as the
                        // model sets it.
                        if (_wsJson.standings.table[i].last_1 == "W") { _wsJson.standings.table[i].cBgColorGame1 = "Green"; };
                        if (_wsJson.standings.table[i].last_1 == "L") { _wsJson.standings.table[i].cBgColorGame1 = "Red"; } ;
                        if (_wsJson.standings.table[i].last_1 == "D") { _wsJson.standings.table[i].cBgColorGame1 = "Orange"; };
                        if (_wsJson.standings.table[i].last_2 == "W") { _wsJson.standings.table[i].cBgColorGame2 = "Green"; } ;
                        if (_wsJson.standings.table[i].last_2 == "L") { _wsJson.standings.table[i].cBgColorGame2 = "Red"; };
                        if (_wsJson.standings.table[i].last_2 == "D") { _wsJson.standings.table[i].cBgColorGame2 = "Orange"; } ;
                        if (_wsJson.standings.table[i].last_3 == "W") { _wsJson.standings.table[i].cBgColorGame3 = "Green"; };
                        if (_wsJson.standings.table[i].last_3 == "L") { _wsJson.standings.table[i].cBgColorGame3 = "Red"; } ;
                        if (_wsJson.standings.table[i].last_3 == "D") { _wsJson.standings.table[i].cBgColorGame3 = "Orange"; };
                        if (_wsJson.standings.table[i].last_4 == "W") { _wsJson.standings.table[i].cBgColorGame4 = "Green"; } ;
                        if (_wsJson.standings.table[i].last_4 == "L") { _wsJson.standings.table[i].cBgColorGame4 = "Red"; };
                        if (_wsJson.standings.table[i].last_4 == "D") { _wsJson.standings.table[i].cBgColorGame4 = "Orange"; } ;
                        if (_wsJson.standings.table[i].last_5 == "W") { _wsJson.standings.table[i].cBgColorGame5 = "Green"; };
                        if (_wsJson.standings.table[i].last_5 == "L") { _wsJson.standings.table[i].cBgColorGame5 = "Red"; } ;
                        if (_wsJson.standings.table[i].last_5 == "D") { _wsJson.standings.table[i].cBgColorGame5 = "Orange"; };
                        if (_wsJson.standings.table[i].last_6 == "W") { _wsJson.standings.table[i].cBgColorGame6 = "Green"; } ;
                        if (_wsJson.standings.table[i].last_6 == "L") { _wsJson.standings.table[i].cBgColorGame6 = "Red"; };
                        if (_wsJson.standings.table[i].last_6 == "D") { _wsJson.standings.table[i].cBgColorGame6 = "Orange"; };

                    }
                    // Assigning the decorated list replaces the previous rows in one step.
                    ListViewGames.ItemsSource = _wsJson.standings.table;

                }
            }
            catch (Exception error)
            {
                IsBusy = false;
                ActivityIndicator1.IsRunning = false;
                _Loading.IsVisible = false;
                string _AppErrorMsg = error.ToString();
                // error.ToString() includes the exception type and stack trace, so the alert shows
                // the full text.
                await DisplayAlert("ATENÇÃO", _AppErrorMsg, "OK");

                ActivityIndicator1.IsRunning = false;
            }
            finally
            {
                // The finally block runs after success and after the catch, so the overlay and
                // indicator end hidden either way.
                IsBusy = false;
                ActivityIndicator1.IsRunning = false;
                _Loading.IsVisible = false;
                
            }

        }

        /// <summary>
        /// The Home, All and Away handlers share one pattern: the clicked button turns DeepSkyBlue
        /// with white text, the other three reset to WhiteSmoke with black text, then the table
        /// reloads with the matching action.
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

        /// <summary>
        /// Restores the overall table with action TOTAL, the same state the constructor starts in.
        /// </summary>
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

        /// <summary>
        /// Reloads with action AWAY, so the rows come from the service's away-only standings.
        /// </summary>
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
        /// <summary>
        /// Opens a separate LeagueGames page instead of reloading, and leaves the button colors
        /// unchanged.
        /// </summary>
        private async void _BtnGames_Clicked(object sender, EventArgs e)
        {
            await this.Navigation.PushAsync(new LeagueGames());
        }

        private void _BtnTop_Clicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Acts only on a non-empty selection. Clearing SelectedItem after navigating raises this
        /// handler again with an empty selection, which the count check ignores.
        /// </summary>
        private async void ListViewGames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.CurrentSelection.Count > 0)
            {
                var item = (Table)e.CurrentSelection[0];
                var TeamId = item.team.id;
                await this.Navigation.PushAsync(new TeamDetails(TeamId), true);
                // Clearing the selection lets the same row be selected again later to reopen its
                // team.
                ListViewGames.SelectedItem = null;
            }
        }
    }
}
