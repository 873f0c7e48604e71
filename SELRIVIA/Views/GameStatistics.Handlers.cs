/*
 * Code-behind for a match statistics page that switches between tabbed panels, loads
 * classification, head-to-head games and betting odds through service classes, and responds to an
 * ad being closed or failing to load. Four top buttons mark one tab red and the rest WhiteSmoke,
 * and they toggle which of three scroll views shows. Two sets of buttons for the home and away
 * sides load that team's games or open its details page. The odds tab fetches odds for _IdExterno,
 * fills every odds button and keeps the result in _LocalOdds. The per-odds click handlers later
 * read _LocalOdds.
 */
using SELRIVIA.Models;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views
{
    public partial class GameStatistics : ContentPage
    {

        /// <summary>
        /// Runs the classification request for the league, action and both club ids, passing 0 as
        /// the fifth argument. The .Result call blocks the calling thread until the worker task
        /// finishes. A successful result is kept only when _Action is "TOTAL"; any other action
        /// discards it.
        /// </summary>
        async void LoadClassification(String _League, String _Action,Int32 _ClubHome,Int32 _ClubAway)
        {

            Services.cClassification _Classe = new Services.cClassification();
            var _Result = Task.Run(() => _Classe.GetClassification(_League, _Action,_ClubHome,_ClubAway,0)).Result;
            if (_Result.HasError == false)
            {
                if (_Action == "TOTAL")
                {
                    _GeneralClassification = _Result;
                }
            }
            else
            {
                // On failure the service's own error text is shown, and _GeneralClassification
                // keeps whatever it held before.
                await DisplayAlert("ATENTION", _Result.ErrorDescription, "OK");
            }
        }

        private void CollectionViewListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Highlights _Btn3 rather than a button of its own, shows only _Scrool2, and marks
        /// _LoadAllGames as true. Once that flag is true it stays true here.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e)
        {
            _Btn1.BackgroundColor = Color.WhiteSmoke;
            _Btn1.TextColor = Color.Black;
            
            _Btn3.BackgroundColor = Color.Red;
            _Btn3.TextColor = Color.White;

            _Btn4.BackgroundColor = Color.WhiteSmoke;
            _Btn4.TextColor = Color.Black;
            
            _Btn2.BackgroundColor = Color.WhiteSmoke;
            _Btn2.TextColor = Color.Black;

            _Scrool3.IsVisible = false;
            _Scrool1.IsVisible = false;
            _Scrool2.IsVisible = true;

            // The check only sets the flag when it is false, so a second click leaves it
            // unchanged.
            if (_LoadAllGames == false)
            {
                _LoadAllGames = true;
            }

        }

        /// <summary>
        /// Each top tab handler resets the other three buttons to WhiteSmoke on black and paints
        /// its own button red on white. This one shows _Scrool1 and hides the other two views.
        /// </summary>
        private void _Btn1_Clicked(object sender, EventArgs e)
        {
            _Btn2.BackgroundColor = Color.WhiteSmoke;
            _Btn2.TextColor = Color.Black;
            
            _Btn3.BackgroundColor = Color.WhiteSmoke;
            _Btn3.TextColor = Color.Black;
            
            _Btn4.BackgroundColor = Color.WhiteSmoke;
            _Btn4.TextColor = Color.Black;

            _Btn1.BackgroundColor = Color.Red;
            _Btn1.TextColor = Color.White;

            _Scrool1.IsVisible = true;
            _Scrool2.IsVisible = false;
            _Scrool3.IsVisible = false;
        }

        /// <summary>
        /// Changes colours only; unlike the other tab handlers it leaves the visibility of all
        /// three scroll views as it was.
        /// </summary>
        private void _Btn3_Clicked(object sender, EventArgs e)
        {
            _Btn1.BackgroundColor = Color.WhiteSmoke;
            _Btn1.TextColor = Color.Black;
            
            _Btn2.BackgroundColor = Color.WhiteSmoke;
            _Btn2.TextColor = Color.Black;

            _Btn4.BackgroundColor = Color.WhiteSmoke;
            _Btn4.TextColor = Color.Black;

            _Btn3.BackgroundColor = Color.Red;
            _Btn3.TextColor = Color.White;
        }

        /// <summary>
        /// Passes the team ids and league code to the next page through App's static fields, not
        /// through the page constructor. They are written before the push, so they are already set
        /// when Classificacao is created.
        /// </summary>
        private async void _Btn4_Clicked(object sender, EventArgs e)
        {
            _Btn1.BackgroundColor = Color.WhiteSmoke;
            _Btn1.TextColor = Color.Black;
            
            _Btn2.BackgroundColor = Color.WhiteSmoke;
            _Btn2.TextColor = Color.Black;
            
            _Btn3.BackgroundColor = Color.WhiteSmoke;
            _Btn3.TextColor = Color.Black;

            _Btn4.BackgroundColor = Color.Red;
            _Btn4.TextColor = Color.White;

            App._AppHomeId = _HomeTeamId;
            App._AppAwayId = _AwayTeamId;
            App._AppLiga = _Ligacode;

            await Navigation.PushAsync(new Views.Classificacao());
        }

        /// <summary>
        /// Only the first entry's HasError decides whether the whole list is bound. When it reports
        /// an error, the list view keeps its previous items and no message is shown.
        /// </summary>
        async void LoadGamesHeadToHead(Int32 _ClubHome,Int32 _ClubAway)
        {
            
            Services.cGames _Classe = new Services.cGames();
            // The call runs on a worker thread and is awaited before the first entry is checked.
            var _teste = await Task.Run(() => _Classe.GetClubHeadToHead(_ClubHome, _ClubAway));
            if (_teste[0].HasError == false)
            {
                ListViewTeamHeadToHead.ItemsSource = _teste;
            }
        }

        /// <summary>
        /// Home-side buttons A use black for the selected list button and red for the details
        /// button, while the away-side B buttons reverse those colours.
        /// </summary>
        private void _Btn1A_Clicked(object sender, EventArgs e)
        {
            _Btn2A.BackgroundColor = Color.WhiteSmoke;
            _Btn2A.TextColor = Color.Black;
            
            _Btn3A.BackgroundColor = Color.WhiteSmoke;
            _Btn3A.TextColor = Color.Black;

            _Btn1A.BackgroundColor = Color.Black;
            _Btn1A.TextColor = Color.White;

            // The third argument picks home (1) or away (2) games, the fourth the side of the
            // page: the home side's two list buttons use the value 1 there.
            LoadTeamGames(_HomeTeamId, _Ligacode, 1, 1);
        }

        private void _Btn2A_Clicked(object sender, EventArgs e)
        {
            _Btn1A.BackgroundColor = Color.WhiteSmoke;
            _Btn1A.TextColor = Color.Black;
            
            _Btn3A.BackgroundColor = Color.WhiteSmoke;
            _Btn3A.TextColor = Color.Black;
            
            _Btn2A.BackgroundColor = Color.Black;
            _Btn2A.TextColor = Color.White;

            // Same home team and side as _Btn1A, but with 2 as the third argument instead of 1.
            LoadTeamGames(_HomeTeamId, _Ligacode, 2, 1);
        }

        private async void _Btn3A_Clicked(object sender, EventArgs e)
        {
            _Btn1A.BackgroundColor = Color.WhiteSmoke;
            _Btn1A.TextColor = Color.Black;
            
            _Btn2A.BackgroundColor = Color.WhiteSmoke;
            _Btn2A.TextColor = Color.Black;

            _Btn3A.BackgroundColor = Color.Red;
            _Btn3A.TextColor = Color.White;

            await Navigation.PushAsync(new Views.TeamDetails(_HomeTeamId));
        }

        /// <summary>
        /// Away-side buttons pass 2 as the fourth argument. The first B button passes 2 as the
        /// third argument where the first A button passes 1, so the order of the two lists is
        /// swapped between the sides.
        /// </summary>
        private void _Btn1B_Clicked(object sender, EventArgs e)
        {
            _Btn2B.BackgroundColor = Color.WhiteSmoke;
            _Btn2B.TextColor = Color.Black;
            
            _Btn3B.BackgroundColor = Color.WhiteSmoke;
            _Btn3B.TextColor = Color.Black;
            
            _Btn1B.BackgroundColor = Color.Red;
            _Btn1B.TextColor = Color.White;

            LoadTeamGames(_AwayTeamId, _Ligacode, 2, 2);
        }

        private void _Btn2B_Clicked(object sender, EventArgs e)
        {
            _Btn1B.BackgroundColor = Color.WhiteSmoke;
            _Btn1B.TextColor = Color.Black;
            _Btn3B.BackgroundColor = Color.WhiteSmoke;
            _Btn3B.TextColor = Color.Black;

            _Btn2B.BackgroundColor = Color.Red;
            _Btn2B.TextColor = Color.White;

            // With the meaning given at _Btn1A_Clicked, this second B button asks for the away
            // team's home games.
            LoadTeamGames(_AwayTeamId, _Ligacode, 1, 2);
        }

        /// <summary>
        /// Opens the details page for the away team; the selected button is painted black here,
        /// while _Btn3A_Clicked uses red.
        /// </summary>
        private async void _Btn3B_Clicked(object sender, EventArgs e)
        {
            _Btn1B.BackgroundColor = Color.WhiteSmoke;
            _Btn1B.TextColor = Color.Black;
            _Btn2B.BackgroundColor = Color.WhiteSmoke;
            _Btn2B.TextColor = Color.Black;
            
            _Btn3B.BackgroundColor = Color.Black;
            _Btn3B.TextColor = Color.White;

            await Navigation.PushAsync(new Views.TeamDetails(_AwayTeamId));
        }

        /// <summary>
        /// Shows _Scrool3 and fetches odds again on every click; the result is not cached between
        /// visits to this tab.
        /// </summary>
        private void _Btn2_Clicked(object sender, EventArgs e)
        {
            _Btn1.BackgroundColor = Color.WhiteSmoke;
            _Btn1.TextColor = Color.Black;
            
            _Btn3.BackgroundColor = Color.WhiteSmoke;
            _Btn3.TextColor = Color.Black;
           
            _Btn4.BackgroundColor = Color.WhiteSmoke;
            _Btn4.TextColor = Color.Black;

            _Btn2.BackgroundColor = Color.Red;
            _Btn2.TextColor = Color.White;

            _Scrool2.IsVisible = false;
            _Scrool1.IsVisible = false;
            _Scrool3.IsVisible = true;

            // fLoadOdds is async void, so this handler returns before the odds arrive and any
            // exception from it is not observed here.
            fLoadOdds();
                

        }

        /// <summary>
        /// Fetches odds for the external game id and writes one label per market onto its button,
        /// as a prefix followed by the value. The full-time markets come first, then the same
        /// twelve markets from the fields with the HT suffix.
        /// </summary>
        private async void fLoadOdds()
        {
            Services.cStats _Classe = new Services.cStats();
            
            // Copying the field into a local means the lambda sends the id as it was at call time,
            // even if _IdExterno changes while the request runs.
            var _WrkGameId = _IdExterno;

            // The call runs on a worker thread and is awaited; the buttons are filled on the
            // calling thread afterwards.
            var _resultado = await Task.Run(() => _Classe.GetGameOdds(_WrkGameId));
            // A null result leaves every button's text and _LocalOdds as they were.
            if (_resultado != null)
            {
                // For example, a home_win of 1.85 becomes the text " 1 - 1.85", with the number
                // formatted by ToString under the current culture.
                _BtHomeWin.Text = " 1 - " + _resultado.home_win.ToString();
                _BtDraw.Text = " X - " + _resultado.draw.ToString();
                _BtAwayWin.Text = " 2 - " + _resultado.away_win.ToString();
                _BtHomeOrDraw.Text = " 1X - " + _resultado.win_1x.ToString();
                _BtAwayOrDraw.Text = " X2 - " + _resultado.win2x.ToString();
                _BtHomeOrAway.Text = " 12 - " + _resultado.win_12.ToString();
                _BtGoalsMore5.Text = " +0.5 - " + _resultado.more_05.ToString();
                _BtGoalsMore15.Text = " +1.5 - " + _resultado.more_15.ToString();
                _BtGoalsMore25.Text = " +2.5 - " + _resultado.more25.ToString();
                _BtGoalsLess5.Text = " -0.5 - " + _resultado.less_05.ToString();
                _BtGoalsLess15.Text = " -1.5 - " + _resultado.less_15.ToString();
                _BtGoalsLess25.Text = " -2.5 - " + _resultado.less_25.ToString();

                _BtHomeWinHT.Text = " 1 - " + _resultado.home_winHT.ToString();
                _BtDrawHT.Text = " X - " + _resultado.drawHT.ToString();
                _BtAwayWinHT.Text = " 2 - " + _resultado.away_winHT.ToString();
                _BtHomeOrDrawHT.Text = " 1X - " + _resultado.win_1xHT.ToString();
                _BtAwayOrDrawHT.Text = " X2 - " + _resultado.win2xHT.ToString();
                _BtHomeOrAwayHT.Text = " 12 - " + _resultado.win_12HT.ToString();
                _BtGoalsMore5HT.Text = " +0.5 - " + _resultado.more_05HT.ToString();
                _BtGoalsMore15HT.Text = " +1.5 - " + _resultado.more_15HT.ToString();
                _BtGoalsMore25HT.Text = " +2.5 - " + _resultado.more25HT.ToString();
                _BtGoalsLess5HT.Text = " -0.5 - " + _resultado.less_05HT.ToString();
                _BtGoalsLess15HT.Text = " -1.5 - " + _resultado.less_15HT.ToString();
                _BtGoalsLess25HT.Text = " -2.5 - " + _resultado.less_25HT.ToString();

                // Stored after the labels are filled, so the click handlers read the same object
                // whose values are displayed.
                _LocalOdds = _resultado;
            }
        }

        private async void _BtHomeWin_Clicked(object sender, EventArgs e)
        {
            // These handlers read _LocalOdds, which holds empty odds until fLoadOdds has
            // received a result.
            var _OddValue = _LocalOdds.home_win.ToString();
            // Each odds click handler copies one odds value and _IdGame into locals and does
            // nothing more with them. They use _IdGame, not the _IdExterno that the odds were
            // fetched with.
            var _GameId = _IdGame;
        }

        private async void _BtDraw_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.draw.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtAwayWin_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.away_win.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtHomeOrDraw_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.win_1x.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtAwayOrDraw_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.win2x.ToString();
            var _GameId = _IdGame;
        }

        /// <summary>
        /// Reads win_12, the same field as _BtHomeOrAway_Clicked below.
        /// </summary>
        private async void _BtHomeOrAway_Clicked_1(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.win_12.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtHomeOrAway_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.win_12.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtGoalsMore5_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.more_05.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtGoalsMore15_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.more_15.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtGoalsMore25_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.more25.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtGoalsLess5_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.less_05.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtGoalsLess15_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.less_15.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtGoalsLess25_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.less_25.ToString();
            var _GameId = _IdGame;
        }

        /// <summary>
        /// The HT handlers follow the same pattern, reading the field with the HT suffix that
        /// matches their button.
        /// </summary>
        private async void _BtHomeWinHT_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.home_winHT.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtDrawHT_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.drawHT.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtAwayWinHT_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.away_winHT.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtHomeOrDrawHT_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.win_1xHT.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtAwayOrDrawHT_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.win2xHT.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtHomeOrAwayHT_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.win_12HT.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtGoalsMore5HT_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.more_05HT.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtGoalsMore15HT_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.more_15HT.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtGoalsMore25HT_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.more25HT.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtGoalsLess5HT_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.less_05HT.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtGoalsLess15HT_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.less_15HT.ToString();
            var _GameId = _IdGame;
        }

        private async void _BtGoalsLess25HT_Clicked(object sender, EventArgs e)
        {
            var _OddValue = _LocalOdds.less_25HT.ToString();
            var _GameId = _IdGame;
        }


        /// <summary>
        /// When the ad is closed, it shows a message only for the language codes "PT", "BR" and
        /// "EN"; any other code gets no alert. The page then hides the ad grid, sets App._Pub1 to 1
        /// and clears IsBusy.
        /// </summary>
        async void myAds_AdsClosed(object sender, EventArgs e)
        {

            if (App._AppLang == "PT" || App._AppLang == "BR")
            {
                await DisplayAlert("Atention", "Acesso garantido a todos os prognosticos durante esta sessão", "OK");
            }
            if (App._AppLang == "EN")
            {
                await DisplayAlert("Atention", "Acess granted to all options in this session", "OK");
            }

            // Runs only after the alert is dismissed, because the alert is awaited, so the ad grid
            // stays visible until then.
            _GridAds.IsVisible = false;
            App._Pub1 = 1;
            this.IsBusy = false;
        }


        /// <summary>
        /// The same clean-up as a closed ad, but App._Pub1 is set to 0 and no message is shown.
        /// </summary>
        private void myAds_AdsFailedToLoad(object sender, EventArgs e)
        {
            _GridAds.IsVisible = false;
            App._Pub1 = 0;
            this.IsBusy = false;
        }


    }
}
