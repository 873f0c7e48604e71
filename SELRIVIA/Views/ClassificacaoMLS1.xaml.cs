/*
 * Shows a football standings table on a Xamarin.Forms page, with the rows fetched as JSON from a
 * web service. The constructor sets the page title from App._AppLiga, translates the button and
 * header labels for App._AppLang, and sizes the grid and list to the screen width. It then starts
 * the TOTAL load. The All, Home and Away buttons move the highlight to themselves and reload with
 * their own action string. LoadClassification deserializes the reply, fills in the row and
 * recent-result colors, and binds the rows to the list. Selecting a row opens TeamDetails for that
 * team, and the Games button pushes LeagueGames.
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
    public partial class ClassificacaoMLS1 : ContentPage
    {
        string _WrkLiga;
        /// <summary>
        /// Set by each completed load to the number of rows returned.
        /// </summary>
        int _TotalTeams;
        /// <summary>
        /// Set by each completed load to playedGames of the second row (index 1).
        /// </summary>
        int _CurrentDay;
        public ClassificacaoMLS1()
        {
            InitializeComponent();
            _WrkLiga = App._AppLiga;

            // League codes are matched exactly. A code not listed here leaves Title at whatever it
            // was before this block.
            if (_WrkLiga == "PL")
            {
                Title = "England - Premier League";
            }
            else if (_WrkLiga == "PPL")
            {
                Title = "Portugal - Liga Bwin";
                // When App._AppLang is PT, EN or ES, the language block below sets _BtnHome.Text
                // again, and that later value is the one shown.
                _BtnHome.Text = "Casa";

                
            }
            else if (_WrkLiga == "PSL")
            {
                Title = "Portugal - Liga 2";
                _BtnHome.Text = "Casa";

            }
            else if (_WrkLiga == "ELC")
            {
                Title = "England - Championship";
            }
            else if (_WrkLiga == "BSA")
            {
                Title = "Brasil - Serie A";
            }
            else if (_WrkLiga == "PD")
            {
                Title = "Spain - La Liga";
            }
            else if (_WrkLiga == "BL1")
            {
                Title = "Germany - Bundesliga";
            }
            else if (_WrkLiga == "SA")
            {
                Title = "Italy - Serie A";
            }
            else if (_WrkLiga == "BSB")
            {
                Title = "Brasil - Serie B";
            }
            else if (_WrkLiga == "MLS")
            {
                Title = "USA - MLS";
            }
            else if (_WrkLiga == "SAP")
            {
                Title = "Saudi Pro League";
            }
            // Runs after the league chain, so for PD with Spanish as the language the Spanish
            // title replaces the English one set above.
            if (_WrkLiga == "PD")
            {
                if (App._AppLang == "ES")
                {
                    Title = "España - La Liga";
                }

            }

            DisplayInfo mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            double width = mainDisplayInfo.Width;
            double density = mainDisplayInfo.Density;
            // Converts physical pixels to device-independent units, which WidthRequest expects.
            // For example, 1080 px at density 3 gives 360.
            double WidthXamarin = width / density;

            // Highlights All so the buttons match the TOTAL load started at the end of the
            // constructor.
            _BtnAll.BackgroundColor = Color.DeepSkyBlue;
            _BtnHome.BackgroundColor = Color.WhiteSmoke;
            _BtnAway.BackgroundColor = Color.WhiteSmoke;
            _BtnGames.BackgroundColor = Color.WhiteSmoke;
            _BtnAll.TextColor = Color.White;
            _BtnHome.TextColor = Color.Black;
            _BtnAway.TextColor = Color.Black;
            _BtnGames.TextColor = Color.Black;

            GClassifica.WidthRequest = WidthXamarin;

            ListViewGames.WidthRequest = WidthXamarin;

            // The PT branch sets only the button texts, so the grid header labels keep the text
            // they already have. Any other language code changes none of the labels.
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

            // Assigned after the league and language branches, so this is the title the page ends
            // up showing.
            Title = "MLS - ESTERN CONFERENCE";

            // The call is async void and not awaited, so the constructor returns before any data
            // arrives and the list fills in later.
            LoadClassification(_WrkLiga, "TOTAL");
        }

        /// <summary>
        /// Turns on the busy indicators, downloads and deserializes the table, colors each row, and
        /// binds it to the list. Any exception is caught and shown in an alert, and finally turns
        /// the indicators off. Calls from quick button taps are not awaited, so they can overlap,
        /// and whichever finishes last sets ItemsSource.
        /// </summary>
        private async void LoadClassification(string _Liga, string _Action)
        {
            IsBusy = true;
            _Loading.IsVisible = true;
            ActivityIndicator1.IsRunning = true;
            try
            {
                // A new client is created for each load and disposed when the using block ends.
                using (HttpClient client = new HttpClient())
                {
                    // _Action (TOTAL, HOME or AWAY) is appended as the action query value.
                    string geturl = "https://webservice.example/api/Bet/GetMyLeagueMLS?league=MLSE&action=" + _Action;
                    string response1 = await client.GetStringAsync(App.fUrl(geturl));

                    // A reply that doesn't fit cClassificacao, or one without standings or table,
                    // ends up in the catch block rather than binding partial data.
                    cClassificacao FullListClassification = JsonConvert.DeserializeObject<cClassificacao>(response1);

                    _TotalTeams = FullListClassification.standings.table.Count();
                    // Reading index 1 needs at least two rows. With fewer rows it throws, and the
                    // catch block reports the error.
                    _CurrentDay = FullListClassification.standings.table[1].playedGames;

                    for (int i = 0; i < FullListClassification.standings.table.Count(); i++)
                    {
                        // Odd indexes get a light grey background with black text, and even
                        // indexes get white for both. For example, i = 0 is white and i = 1 is
                        // #f5f5f5, which gives alternating stripes.
                        if (i % 2 != 0)
                        {
                            FullListClassification.standings.table[i].cBgColor = "#f5f5f5";
                            FullListClassification.standings.table[i].cFrColor = "Black";
                        }
                        else
                        {
                            FullListClassification.standings.table[i].cBgColor = "White";
                            FullListClassification.standings.table[i].cFrColor = "White";
                        }
                        // Each of last_1 to last_6 maps W to Green, L to Red and D to Orange. Any
                        // other value leaves that color property as the model set it.
                        if (FullListClassification.standings.table[i].last_1 == "W")
                        {
                            FullListClassification.standings.table[i].cBgColorGame1 = "Green";
                        }
                        if(FullListClassification.standings.table[i].last_1 == "L")
                        {
                            FullListClassification.standings.table[i].cBgColorGame1 = "Red";
                        }
                        if(FullListClassification.standings.table[i].last_1 == "D")
                        {
                            FullListClassification.standings.table[i].cBgColorGame1 = "Orange";
                        }
                        if (FullListClassification.standings.table[i].last_2 == "W")
                        {
                            FullListClassification.standings.table[i].cBgColorGame2 = "Green";
                        }
                        if (FullListClassification.standings.table[i].last_2 == "L")
                        {
                            FullListClassification.standings.table[i].cBgColorGame2 = "Red";
                        }
                        if (FullListClassification.standings.table[i].last_2 == "D")
                        {
                            FullListClassification.standings.table[i].cBgColorGame2 = "Orange";
                        }
                        if (FullListClassification.standings.table[i].last_3 == "W")
                        {
                            FullListClassification.standings.table[i].cBgColorGame3 = "Green";
                        }
                        if (FullListClassification.standings.table[i].last_3 == "L")
                        {
                            FullListClassification.standings.table[i].cBgColorGame3 = "Red";
                        }
                        if (FullListClassification.standings.table[i].last_3 == "D")
                        {
                            FullListClassification.standings.table[i].cBgColorGame3 = "Orange";
                        }
                        if (FullListClassification.standings.table[i].last_4 == "W")
                        {
                            FullListClassification.standings.table[i].cBgColorGame4 = "Green";
                        }
                        if (FullListClassification.standings.table[i].last_4 == "L")
                        {
                            FullListClassification.standings.table[i].cBgColorGame4 = "Red";
                        }
                        if (FullListClassification.standings.table[i].last_4 == "D")
                        {
                            FullListClassification.standings.table[i].cBgColorGame4 = "Orange";
                        }
                        if (FullListClassification.standings.table[i].last_5 == "W")
                        {
                            FullListClassification.standings.table[i].cBgColorGame5 = "Green";
                        }
                        if (FullListClassification.standings.table[i].last_5 == "L")
                        {
                            FullListClassification.standings.table[i].cBgColorGame5 = "Red";
                        }
                        if (FullListClassification.standings.table[i].last_5 == "D")
                        {
                            FullListClassification.standings.table[i].cBgColorGame5 = "Orange";
                        }
                        if (FullListClassification.standings.table[i].last_6 == "W")
                        {
                            FullListClassification.standings.table[i].cBgColorGame6 = "Green";
                        }
                        if (FullListClassification.standings.table[i].last_6 == "L")
                        {
                            FullListClassification.standings.table[i].cBgColorGame6 = "Red";
                        }
                        if (FullListClassification.standings.table[i].last_6 == "D")
                        {
                            FullListClassification.standings.table[i].cBgColorGame6 = "Orange";
                        }
                    }

                    // Bound only after every row has its colors, so the list shows them when it
                    // first renders.
                    ListViewGames.ItemsSource = FullListClassification.standings.table;
                }
            }
            catch (Exception ex)
            {
                // Hides the indicators before the awaited alert so nothing keeps spinning behind
                // the dialog. The finally block runs again once the alert is closed.
                IsBusy = false;
                ActivityIndicator1.IsRunning = false;
                _Loading.IsVisible = false;
                // ToString puts the exception type, message and stack trace into the alert text.
                string ErrorMessage = ex.ToString();
                await DisplayAlert("ATENÇÃO", ErrorMessage, "OK");
                ActivityIndicator1.IsRunning = false;
            }
            finally
            {
                IsBusy = false;
                ActivityIndicator1.IsRunning = false;
                _Loading.IsVisible = false;
            }
        }

        /// <summary>
        /// Every filter handler follows the same pattern: its own button turns DeepSkyBlue with
        /// white text, the others turn WhiteSmoke with black text, and the table reloads with that
        /// button's action.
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

        /// <summary>
        /// Leaves the highlight as it is and only navigates.
        /// </summary>
        private async void _BtnGames_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new LeagueGames());
        }

        private void _BtnTop_Clicked(object sender, EventArgs e)
        {
        }

        private async void ListViewGames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Setting SelectedItem to null below raises this event again with an empty selection.
            // This guard makes that second call do nothing.
            if (e.CurrentSelection.Count > 0)
            {
                // The cast holds because ItemsSource is the Table list bound in
                // LoadClassification.
                Models.Table _ListOpt = (Models.Table)e.CurrentSelection[0];

                await Navigation.PushAsync(new TeamDetails(_ListOpt.team.id), true);
                // Clears the selection after navigating so the same row can be selected again when
                // the user comes back.
                ListViewGames.SelectedItem = null;

            }
        }
    }
}
