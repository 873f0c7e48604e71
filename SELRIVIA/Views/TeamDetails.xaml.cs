/*
 * Shows one club's page. The constructor sets the filter button captions for the app language,
 * then starts two separate async loads: one fetches the club's name, crest, venue and squad, and
 * the other fetches its fixtures into ListViewClubGames. The ALL, HOME and AWAY buttons highlight
 * themselves and rerun the fixture load with action code 1, 2 or 3, and that code picks the web
 * endpoint. Each fixture row is changed in place with stripe colors, score colors and a result
 * letter for the app language before it is bound. Tapping a row's image opens its video link,
 * selecting a row opens a match summary in Pagelink, and the players button pushes TeamPage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Threading.Tasks;
using Microcharts;
using Newtonsoft.Json;
using SELRIVIA.Models;
using SELRIVIA.Services;
using Fixture = SELRIVIA.Models.cEntityGames.Fixture;

namespace SELRIVIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamDetails : ContentPage
    {
        /// <summary>
        /// Club id from the constructor. Every button handler reuses it, so the filters and the
        /// squad page always refer to the same club.
        /// </summary>
        int _PubClubId;
        /// <summary>
        /// Only ever assigned the constant "PL" in LoadClubData.
        /// </summary>
        string _PubLeague;
        int _PubLoadData;
        /// <summary>
        /// Language codes other than PT, EN and ES, including BR, leave the button captions as the
        /// XAML defines them.
        /// </summary>
        public TeamDetails (int _TeamId)
		{
            InitializeComponent();
            if (App._AppLang == "PT")
            {
                _BtnGames.Text = "TUDO";
                _BtnGamesHome.Text = "CASA";
                _BtnGamesAway.Text = "FORA";
                _BtnPlayers.Text = "PLANTEL";
            }
            if(App._AppLang == "EN")
            {
                _BtnGames.Text = "ALL";
                _BtnGamesHome.Text = "HOME";
                _BtnGamesAway.Text = "AWAY";
                _BtnPlayers.Text = "PLAYERS";
            }
            if (App._AppLang == "ES")
            {
                _BtnGames.Text = "TODOS";
                _BtnGamesHome.Text = "EN CASA";
                _BtnGamesAway.Text = "FUERA";
                _BtnPlayers.Text = "JUGADORES";
            }
            // Must be stored here because the button handlers read _PubClubId instead of taking
            // the id as an argument.
            _PubClubId = _TeamId;
            // Neither load is awaited. Both async void calls start here and run at the same time,
            // each with its own activity indicator, while both write the page-wide IsBusy. The
            // fixture list starts on action 1, all games, for the fixed season value.
            LoadGames(_TeamId,2023, 1);
            LoadClubData(_TeamId);
		}
        /// <summary>
        /// Fetches the club record, stripes the squad rows and sets the page title, crest and
        /// venue. Any failure, such as a network error, bad JSON or a null squad, lands in the
        /// catch, which shows the full exception text in an alert.
        /// </summary>
        private async void LoadClubData(int _Club)
        {
            IsBusy = true;
            ActivityIndicatorPlayer.IsRunning = true;
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    string address = "https://webservice.example/api/Bet/GetLocalClubData?_TeamId="+ _Club;

                    string result = await client.GetStringAsync(App.fUrl(address));
                    
                    // Null JSON values are skipped, so members that are null in the response keep
                    // their defaults.
                    SELRIVIA.Models.teams_update resultX = JsonConvert.DeserializeObject<SELRIVIA.Models.teams_update>(result, new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });

                    // Odd indices get light grey and even ones white, so row 0 is white, row 1
                    // grey and row 2 white again.
                    for (int j = 0; j < resultX.squad.Count(); j++)
                        {
                            if (j % 2 != 0)
                            {
                                resultX.squad[j].cBgColor = "#f5f5f5";
                            }
                            else
                            {
                                resultX.squad[j].cBgColor = "White";
                            }

                        }

                    // The players button later passes Title to TeamPage, so Title holds the club
                    // name only after this load succeeds.
                    Title = resultX.name;
                    logo.Source = resultX.crestUrl;
                    _PubLeague = "PL";
                    datstadium.Text = resultX.venue;
                }
            }
            catch (Exception e)
            {
                var x = e.ToString();
                await DisplayAlert("ATENÇÃO", x, "OK");
                IsBusy = false;
                ActivityIndicatorPlayer.IsRunning = false;
            }
            finally
            {
                // Runs after both success and failure, so the indicator always stops; the catch
                // clears the same flags only after its alert closes.
                IsBusy = false;
                ActivityIndicatorPlayer.IsRunning = false;
            }
        }

        private void ListViewPlayer_ItemTapped(object sender, ItemTappedEventArgs e)
        {
        }

        private void ListViewPlayer_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {

        }

        /// <summary>
        /// Shows listajogos, highlights HOME in blue with white text and greys the other two
        /// buttons. It then reloads the fixtures with action 2, the home-games endpoint.
        /// </summary>
        private void _BtnGamesHome_Clicked(object sender, EventArgs e)
        {
            listajogos.IsVisible = true;
            _BtnGamesHome.BackgroundColor = Color.DeepSkyBlue;
            _BtnGamesHome.TextColor = Color.White;
            _BtnGames.BackgroundColor = Color.WhiteSmoke;
            _BtnGames.TextColor = Color.Black;
            _BtnGamesAway.BackgroundColor = Color.WhiteSmoke;
            _BtnGamesAway.TextColor = Color.Black;

            LoadGames(_PubClubId,2023, 2);
        }

        /// <summary>
        /// Unlike HOME, ALL hides listajogos and shows cabecalho2 before reloading with action 1.
        /// </summary>
        private void _BtnGames_Clicked(object sender, EventArgs e)
        {
            listajogos.IsVisible = false;
            cabecalho2.IsVisible = true;
            _BtnGamesHome.BackgroundColor = Color.WhiteSmoke;
            _BtnGamesHome.TextColor = Color.Black;
            _BtnGames.BackgroundColor = Color.DeepSkyBlue;
            _BtnGames.TextColor = Color.White;
            _BtnGamesAway.BackgroundColor = Color.WhiteSmoke;
            _BtnGamesAway.TextColor = Color.Black;

            LoadGames(_PubClubId,2023, 1);
        }
        /// <summary>
        /// _Action selects the endpoint: 1 for all games, 2 for home games, and any other value,
        /// such as AWAY's 3, for away games. _Epoca is sent as the season query parameter. The
        /// downloaded fixtures are changed row by row and then replace
        /// ListViewClubGames.ItemsSource, so each call fully replaces the list shown by the
        /// previous filter.
        /// </summary>
        private async void LoadGames(int _Club,int _Epoca, int _Action)
        {
            IsBusy = true;
            ActivityIndicator2.IsRunning = true;
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    string address = null;
                    if(_Action == 1)
                    {
                        address = "https://webservice.example/api/Bet/GetAllTeamGames?_ClubHome=" + _Club.ToString()+"&_Season="+_Epoca;
                    }
                    else if (_Action == 2)
                    {
                        address = "https://webservice.example/api/Bet/GetAllTeamGamesHome?_ClubHome=" + _Club.ToString()+"&_Season="+_Epoca;
                    }
                    else
                    {
                        address = "https://webservice.example/api/Bet/GetAllTeamGamesAway?_ClubHome=" + _Club.ToString() + "&_Season=" + _Epoca;
                    }
                    string result = await client.GetStringAsync(App.fUrl(address));

                    List<SELRIVIA.Models.cEntityGames.Fixture> resultX = JsonConvert.DeserializeObject<List<SELRIVIA.Models.cEntityGames.Fixture>>(result, new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });
                    // Holds the home side's goals as an int. It is reassigned for each row, so
                    // nothing carries over between fixtures.
                    int _goalsL = 0;
                    for (int j = 0; j < resultX.Count(); j++)
                    {
                        // Keeps only the first five characters of the date. A shorter string
                        // throws and ends in the catch, and the list is then not updated.
                        resultX[j]._date = resultX[j]._date.Substring(0, 5);
                        resultX[j].gameResult = resultX[j].resultado;

                        // Only "X" and null clear the thumbnail; ImageButton_Clicked also treats
                        // an empty link as having no video.
                        if (resultX[j].Linkvideo == "X" || resultX[j].Linkvideo == null)
                        {
                            resultX[j].Linkfotovideo = "";
                        }
                        else
                        {
                            resultX[j].Linkfotovideo = "imagem_youtube.png";
                        }
                        // Even rows get a white background and odd rows light grey with a black
                        // foreground, the same alternation as the squad.
                        if (j % 2 != 0)
                        {
                            resultX[j].cBgColor = "#f5f5f5";
                            resultX[j].cFrColor = "Black";
                        }
                        else
                        {
                            resultX[j].cBgColor = "White";
                            resultX[j].cFrColor = "White";
                        }

                        // casagolosmarcados is a string and must be parsed. A non-numeric value
                        // throws and sends the whole load to the catch. foragolosmarcados is
                        // compared directly as a number below.
                        _goalsL = int.Parse(resultX[j].casagolosmarcados);
                      // Built from the two half fields, so values 1 and 0 give "(1-0)".
                      resultX[j].textresult = "("+resultX[j].casagolosmarcadoshalf.ToString()+"-"+resultX[j].foragolosmarcadoshalf.ToString()+")";
                      // Both score colors default to black and change only when status is 1. Other
                      // statuses keep black text and leave corbutao and textodd as deserialized.
                      resultX[j].corcasa = "Black";
                      resultX[j].corfora = "Black";
                      // Score colors follow the home side, whichever team this page shows: 2-1
                      // makes the home score green and the away score red, 1-1 makes both orange,
                      // and 0-2 is the reverse.
                      if (resultX[j].status == 1)
                        {
                        if (_goalsL > resultX[j].foragolosmarcados)
                        {
                                resultX[j].corcasa = "Green";
                                resultX[j].corfora = "Red";
                        }
                        if (_goalsL == resultX[j].foragolosmarcados)
                        {
                                resultX[j].corcasa = "Orange";
                                resultX[j].corfora = "Orange";
                        }
                        if (_goalsL < resultX[j].foragolosmarcados)
                        {
                                resultX[j].corcasa = "Red";
                                resultX[j].corfora = "Green";
                            }
                            // When the page's club played at home, its result is the home outcome.
                            // With 3-1, corbutao is green and textodd is V for PT or BR and W
                            // otherwise. Draws give E for PT, BR and ES and D otherwise. Losses
                            // give D for PT or BR, P for ES and L otherwise.
                            if (resultX[j].idcasa == _Club)
                          {
                            if (_goalsL > resultX[j].foragolosmarcados)
                            {
                                resultX[j].corbutao = "Green";
                                // The ES check runs after the else that set W, so ES ends with its
                                // own letter.
                                if (App._AppLang == "PT" || App._AppLang == "BR")
                                {
                                    resultX[j].textodd = "V";
                                }
                                else
                                {
                                    resultX[j].textodd = "W";
                                }
                                if (App._AppLang == "ES")
                                {
                                    resultX[j].textodd = "G";
                                }
                            }
                            if (_goalsL == resultX[j].foragolosmarcados)
                            {
                                resultX[j].corbutao = "Orange";
                                if (App._AppLang == "PT" || App._AppLang == "BR")
                                {
                                    resultX[j].textodd = "E";
                                }
                                else
                                {
                                    resultX[j].textodd = "D";
                                }
                                if (App._AppLang == "ES")
                                {
                                    resultX[j].textodd = "E";
                                }
                            }
                            if (_goalsL < resultX[j].foragolosmarcados)
                            {
                                resultX[j].corbutao = "Red";
                                if (App._AppLang == "PT" || App._AppLang == "BR")
                                {
                                    resultX[j].textodd = "D";
                                }
                                else
                                {
                                    resultX[j].textodd = "L";
                                }
                                if (App._AppLang =="ES")
                                {
                                    resultX[j].textodd = "P";
                                }
                            }
                          }
                          // For the away club the outcome is mirrored. A 3-1 home win means the
                          // club lost, giving red and D, L or P. A 1-3 score gives green and V, W
                          // or G.
                          if (resultX[j].idfora == _Club)
                          {
                            if (_goalsL > resultX[j].foragolosmarcados)
                            {
                                resultX[j].corbutao = "Red";
                                if (App._AppLang == "PT" || App._AppLang == "BR")
                                {
                                    resultX[j].textodd = "D";
                                }
                                else
                                {
                                    resultX[j].textodd = "L";
                                }
                                if (App._AppLang == "ES")
                                {
                                    resultX[j].textodd = "P";
                                }
                            }
                            if (_goalsL == resultX[j].foragolosmarcados)
                            {
                                resultX[j].corbutao = "Orange";
                                if (App._AppLang == "PT" || App._AppLang == "BR")
                                {
                                    resultX[j].textodd = "E";
                                }
                                else
                                {
                                    resultX[j].textodd = "D";
                                }
                                if (App._AppLang == "ES")
                                {
                                    resultX[j].textodd = "E";
                                }
                            }
                            if (_goalsL < resultX[j].foragolosmarcados)
                            {
                                resultX[j].corbutao = "Green";
                                if (App._AppLang == "PT" || App._AppLang == "BR")
                                {
                                    resultX[j].textodd = "V";
                                }
                                else
                                {
                                    resultX[j].textodd = "W";
                                }
                                if (App._AppLang == "ES")
                                {
                                    resultX[j].textodd = "G";
                                }
                            }
                          }
                        }
                    }
                    // Bound before the empty check, so an empty response still clears the previous
                    // filter's rows before the alert appears.
                    ListViewClubGames.ItemsSource = resultX;

                    // Shows the Portuguese "no results" alert whatever App._AppLang is.
                    if (resultX.Count() == 0)
                    {
                        await DisplayAlert("ATENÇÃO", "Sem resultados", "OK");
                    }
                }
            }
            catch (Exception e)
            {
               var x = e.ToString();
                await DisplayAlert("ATENÇÃO",x , "OK");
                IsBusy = false;
                ActivityIndicator2.IsRunning = false;
            }
            finally
            {
                IsBusy = false;
                ActivityIndicator2.IsRunning = false;
            }
        }

        /// <summary>
        /// Fetches fixtures through cGames.GetClubGamesOnly with the club, App._AppLiga and the
        /// home/away flag. Task.Run(...).Result blocks the calling thread until the worker task
        /// returns its list.
        /// </summary>
        private async void LoadTeamGames(int _Club, string _League, int _HomeAway, int _ShowDiv)
        {
            cGames _Classe = new cGames();
            List<Fixture> _status = Task.Run(() => _Classe.GetClubGamesOnly(_Club, App._AppLiga, _HomeAway)).Result;

            // Errors come back through the first element's HasError and ErrorDescription, so an
            // empty list makes _status[0] throw.
            if (!_status[0].HasError)
            {
                for (int i = 0; i < _status.Count; i++)
                {
                    // The score text here joins goals scored and conceded with a dash, so 2 and 1
                    // give "2-1", with no parentheses, unlike LoadGames.
                    _status[i].textresult = _status[i].casagolosmarcados + "-" + _status[i].casagolossofridos;
                }

                ListViewClubGames.ItemsSource = _status;
            }
            else
            {
                await DisplayAlert("ATENTION", _status[0].ErrorDescription, "OK");
            }

        }

        private void ListViewClubGames_ItemTapped(object sender, ItemTappedEventArgs e)
        {
        }

        private void ListViewClubGames_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {

        }

        /// <summary>
        /// Highlights AWAY only; listajogos and cabecalho2 keep whatever state the last button
        /// left. It then loads away games with action 3.
        /// </summary>
        private void _BtnGamesAway_Clicked(object sender, EventArgs e)
        {
            _BtnGamesHome.BackgroundColor = Color.WhiteSmoke;
            _BtnGamesHome.TextColor = Color.Black;
            _BtnGames.BackgroundColor = Color.WhiteSmoke;
            _BtnGames.TextColor = Color.Black;
            _BtnGamesAway.BackgroundColor = Color.DeepSkyBlue;
            _BtnGamesAway.TextColor = Color.White;

            LoadGames(_PubClubId,2023, 3);
        }

        private async void _BtnPlayers_Clicked(object sender, EventArgs e)
        {
            // Passes the club id and the current Title. If LoadClubData has not finished yet,
            // Title still holds whatever the page started with.
            await Navigation.PushAsync(new TeamPage(_PubClubId, Title), true);
        }

        private async void ImageButton_Clicked(object sender, EventArgs e)
        {
            ImageButton _element = (ImageButton)sender;
            // The cast relies on the tapped button's BindingContext being the Fixture of its row.
            Fixture _fixture = (Fixture)_element.BindingContext;

            if(!string.IsNullOrEmpty(_fixture.Linkvideo) && _fixture.Linkvideo != "X")
            {
                Uri _uri = new Uri(_fixture.Linkvideo);
                BrowserLaunchOptions _boptions = new BrowserLaunchOptions()
                { LaunchMode = BrowserLaunchMode.External, TitleMode = BrowserTitleMode.Show };
                // External mode opens the link in the system browser rather than an in-app view.
                await Xamarin.Essentials.Browser.OpenAsync(_uri, _boptions);
            }
            else
            {
                // PT and BR share the Portuguese message. A language outside PT, BR, EN and ES
                // gets no alert at all.
                if (App._AppLang == "PT" || App._AppLang == "BR")
                {
                    await DisplayAlert("ATENÇÃO", "Sem Video Disponivel", "OK");
                }
                if (App._AppLang == "EN")
                {
                    await DisplayAlert("ATENTION", "No HighLights Availabel", "OK");
                }
                if (App._AppLang == "ES")
                {
                    await DisplayAlert("ATENCIÓN", "No hay destacados disponibles", "OK");
                }
            }
        }

        private async void ListViewClubGames_SelectionChanged(object sender, SelectionChangedEventArgs e)

        {
            // Only the first selected item is used. An empty selection, such as after the resets
            // below, does nothing.
            if (e.CurrentSelection.Count > 0)
            {
                Fixture _fixture = (Fixture)e.CurrentSelection[0];

                // Both an empty and a null LinkSumario count as "no summary".
                if (_fixture.LinkSumario == "" || _fixture.LinkSumario == null)
                {
                    if (App._AppLang == "PT" || App._AppLang == "BR")
                    {
                        await DisplayAlert("ATENÇÃO", "Sem Ficha de jogo Disponivel", "OK");
                    }

                    if (App._AppLang == "EN")
                    {
                        await DisplayAlert("ATENTION", "No summary available for now", "OK");
                    }

                    if (App._AppLang == "ES")
                    {
                        await DisplayAlert("ATENCIÓN", "No hay resumen disponible", "OK");
                    }
                    // Clearing the selection lets the same row be tapped again to show the message
                    // again.
                    ListViewClubGames.SelectedItem = null;
                }
                else
                {
                    string _fsid = _fixture.LinkSumario;
                    string _link = null;
                    // Replace removes every "g_1_" occurrence, so "g_1_abc" becomes "abc". Ids
                    // without the prefix pass through unchanged.
                    if (_fsid.Contains("g_1_"))
                    {
                        _fsid = _fsid.Replace("g_1_", "");
                    }

                    // Each language gets its own regional site and path. For any other code, _link
                    // stays null.
                    if (App._AppLang == "PT")
                    {
                        _link = "https://www.flashscore.pt/jogo/" + _fsid+ "/#/sumario-do-jogo/sumario-do-jogo";
                        
                    }

                    if (App._AppLang == "BR")
                    {
                        _link = "https://www.flashscore.com.br/jogo/" + _fsid+ "/#/resumo-de-jogo/resumo-de-jogo";
                    }

                    if (App._AppLang == "EN")
                    {
                       _link = "https://www.flashscore.com/match/" + _fsid + "/#/match-summary/match-summary";
                    }

                    if (App._AppLang == "ES")
                    {
                       _link = "https://www.flashscore.es/partido/" + _fsid + "/#/resumen-del-partido";
                    }

                    // For a language outside the four codes handled above, Pagelink receives null.
                    // The selection is cleared only after the push completes.
                    await Navigation.PushAsync(new Pagelink(_link), true);
                    ListViewClubGames.SelectedItem = null;
                }
            }
        }
    }
}
