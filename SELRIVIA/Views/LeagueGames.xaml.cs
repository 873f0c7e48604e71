/*
 * Shows one league's fixtures for a chosen round. The constructor sizes the list and headers, sets
 * the page title and round label from the league code and app language, and fills a round picker
 * with 1 to 40. Picking a round runs LoadGames, which downloads that round's fixtures, reformats
 * each for display and binds them to the list. Tapping a row's image button opens its video in the
 * external browser, and selecting a row opens a summary page in-app. Missing data gives an alert
 * in the app language.
 */
using SELRIVIA.Models;
using static SELRIVIA.Models.cEntityGames;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeagueGames : ContentPage
    {
        /// <summary>
        /// The league code is read once when the page is built, so later changes to App._AppLiga do
        /// not affect an open page.
        /// </summary>
        private String _WrkLiga = App._AppLiga;
        public LeagueGames()
        {
            InitializeComponent();

            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;

            var width = mainDisplayInfo.Width;
            var scale = mainDisplayInfo.Density;

            var screenWidth = width / scale;


            // The list and both header widths are set to the display's Width value as reported.
            ListViewGames1.WidthRequest = width;
            cabecalho2.WidthRequest = width;
            cabecalho3.WidthRequest = width;

            // These checks run in order with no else, so a later match overrides an earlier one.
            // For example, "PD" with language "ES" first gets the English Spain title and then the
            // Spanish one. "MX1" is only titled when the language is "ES". A code matching no
            // check keeps the title and label from the XAML.
            if (_WrkLiga == "PL")
            {
                Title = "England - Premier League";
                _NomeJornada.Text = "Round";

            }


            if (_WrkLiga == "PPL")
            {
                Title = "Portugal - Liga Bwin";
                _NomeJornada.Text = "Jornada";

            }

            if (_WrkLiga == "ELC")
            {
                Title = "England - Championship";
                _NomeJornada.Text = "Round";
            }


            if (_WrkLiga == "BSA")
            {
                Title = "Brasil - Serie A";
                _NomeJornada.Text = "Rodada";
            }
            if (_WrkLiga == "PD")
            {
                Title = "Spain - La Liga";
                _NomeJornada.Text = "Round";

            }

            if (_WrkLiga == "PSL")
            {
                Title = "Portugal - Liga 2";
                _NomeJornada.Text = "Jornada";

            }


            if (_WrkLiga == "SAP")
            {
                Title = "Saudi Arabia - Pro League";
                _NomeJornada.Text = "Round";

            }

            if (_WrkLiga == "SA")
            {
                Title = "Italy - Serie A";
                _NomeJornada.Text = "Round";

            }




            if (_WrkLiga == "PD" && App._AppLang == "ES")
            {
                Title = "España - La Liga";
                _NomeJornada.Text = "Jornada";

            }

            if (_WrkLiga == "BSB")
            {
                Title = "Brasil - Serie B";
                _NomeJornada.Text = "Rodada";

            }

            
            if (_WrkLiga == "MX1" && App._AppLang == "ES")
            {
                Title = "Mexico - Liga MX";
                _NomeJornada.Text = "Jornada";

            }

            if (_WrkLiga == "MLS")
            {
                Title = "MLS - Major League Soccer";
                _NomeJornada.Text = "Round";

            }




            comboday.Items.Clear();
            // Rounds are offered as the strings "1" to "40", which the selection handler parses
            // back to a number.
            for (var i = 1; i <= 40; i++)
            {
                comboday.Items.Add(i.ToString());
            }


            // Starts the picker on round 1.
            comboday.SelectedIndex = 0;

        }


        private void comboday_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedItem = ((Picker)sender).SelectedItem;

            // SelectedItem can be null when nothing is picked, so no load is attempted then.
            if (selectedItem != null)
            {


                short _wrkday;
                _wrkday = short.Parse(selectedItem.ToString());


                // The round and the page's league code are passed on, with a fixed 2023 as the
                // third argument.
                LoadGames(_wrkday, _WrkLiga, 2023);

            }
        }



        /// <summary>
        /// This is an async void method called without awaiting. Every failure, including HTTP,
        /// JSON or formatting errors, lands in the catch and is shown as an alert with the full
        /// exception text.
        /// </summary>
        private async void LoadGames(int _Day,string _Liga,int _Epoca)
        {


            try
            {


                using var client = new HttpClient();
                // The query values are concatenated without encoding. The URL then goes through
                // App.fUrl before the request.
                var url = "https://webservice1.betstats.example/api/Bet/GetMyGamesLeague?day=" + _Day.ToString()+ "&liga=" + _Liga + "&epoca=" + _Epoca.ToString();
                var content = await client.GetStringAsync(App.fUrl(url));
                var myobj = JsonConvert.DeserializeObject<cjogosdia>(content);

                // Each fixture is changed in place before binding, so the list only ever shows the
                // reformatted values.
                for (int i = 0; i < myobj.fixtures.Count(); i++)
                {

                    // Turns a value like "45.00" into "45%". Values with other decimals keep them
                    // unchanged.
                    myobj.fixtures[i].games_percentprev = myobj.fixtures[i].games_percentprev.Replace(".00", "%");

                    // Keeps the first five characters, so "14:30:00" becomes "14:30". A string
                    // shorter than five characters throws, and the catch reports it.
                    myobj.fixtures[i]._date = myobj.fixtures[i]._date.Substring(0, 5);
                    myobj.fixtures[i]._time = myobj.fixtures[i]._time.Substring(0, 5);
                    myobj.fixtures[i].gameResult = myobj.fixtures[i].prevgolosh + myobj.fixtures[i].prevgolosa;
                    myobj.fixtures[i].textresult = "(" + myobj.fixtures[i].casagolossofridoshalf + ")";

                    // A missing video link is turned into an empty string. This lets
                    // ImageButton_Clicked test only for "" on rows loaded here.
                    if (myobj.fixtures[i].Linkvideo == null || myobj.fixtures[i].Linkvideo == "")
                    {
                        myobj.fixtures[i].Linkvideo = "";
                        myobj.fixtures[i].Linkfotovideo = "";
                    }
                    else
                    {
                        myobj.fixtures[i].Linkfotovideo = "imagem_youtube.png";
                    }



                    // Stripes rows by index: row 0 is White, row 1 is "#f5f5f5", row 2 is White,
                    // and so on.
                    if (i % 2 != 0)
                    {
                        myobj.fixtures[i].cBgColor = "#f5f5f5";
                        myobj.fixtures[i].cFrColor = "Black";
                    }
                    else
                    {
                        myobj.fixtures[i].cBgColor = "White";
                        myobj.fixtures[i].cFrColor = "White";
                    }

                }


               ListViewGames1.ItemsSource = myobj.fixtures;
                // An empty list is still bound, which clears the previous round, and then a "no
                // results" alert is shown.
                if (myobj.fixtures.Count() == 0)
                {
                    await DisplayAlert("ATENÇÃO", "Sem resultados", "OK");
                }



            }
            catch (Exception ex)
            {


                string s = ex.ToString();
                await DisplayAlert("ATENÇÃO", s, "OK");

            }



        }

        private async void ImageButton_Clicked(object sender, EventArgs e)
        {


            ImageButton ibutton = (ImageButton)sender;


            // The button's BindingContext is the Fixture of the row it sits in.
            Fixture wrkitem = (Fixture)ibutton.BindingContext;


            if (wrkitem.Linkvideo != "")
            {


                // The stored link is used directly as an absolute URI and opened in the external
                // browser.
                var uri = new Uri(wrkitem.Linkvideo);
                var options = new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.External,
                    TitleMode = BrowserTitleMode.Default

                };
                await Browser.OpenAsync(uri, options);
            }
            else
            {
                // An alert is shown only for PT/BR, EN or ES. Any other language code makes the
                // tap do nothing.
                if (App._AppLang == "PT" || App._AppLang == "BR")
                {
                    await DisplayAlert("ATENÇÃO", "Sem Video Disponivel", "OK");
                }
                if (App._AppLang == "EN")
                {
                    await DisplayAlert("ATENTION", "No HighLights Available", "OK");
                }
                if (App._AppLang == "ES")
                {
                    await DisplayAlert("ATENCIÓN", "No hay destacados disponibles", "OK");
                }

            }

        }




        private async void ListViewGames1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Fixture myfixture;
            String _LinkSumario;
            String _BaseLink;
            // Setting SelectedItem to null below fires this handler again with an empty selection.
            // This count check makes that second call do nothing.
            if (e.CurrentSelection.Count > 0)
            {
                myfixture = (Fixture)e.CurrentSelection[0];

                if (myfixture.LinkSumario == "" || myfixture.LinkSumario == null)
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
                    ((CollectionView)sender).SelectedItem = null;
                }
                else
                {

                    _LinkSumario = myfixture.LinkSumario;
                    _BaseLink = null;
                    // Strips the "g_1_" marker so only the remaining match id goes into the page
                    // link.
                    if (_LinkSumario.Contains("g_1_")) { _LinkSumario = _LinkSumario.Replace("g_1_", ""); }


                    // The language picks the site domain and the path form of the summary page.
                    // Only PT, BR, EN and ES set a link.
                    if (App._AppLang == "PT")
                    {

                        _BaseLink = "https://www.flashscore.pt/jogo/" + _LinkSumario + "/#/sumario-do-jogo/sumario-do-jogo";

                    }

                    if (App._AppLang == "BR")
                    {

                        _BaseLink = "https://www.flashscore.com.br/jogo/" + _LinkSumario + "/#/resumo-de-jogo/resumo-de-jogo";

                    }

                    if (App._AppLang == "EN")
                    {

                        _BaseLink = "https://www.flashscore.com/match/" + _LinkSumario + "/#/match-summary/match-summary";

                    }

                    if (App._AppLang == "ES")
                    {

                        _BaseLink = "https://www.flashscore.es/partido/" + _LinkSumario + "/#/resumen-del-partido";

                    }






                    // Clearing the selection after navigating lets the same row be tapped again
                    // later to reopen its summary.
                    await Navigation.PushAsync(new Pagelink(_BaseLink));
                    ((CollectionView)sender).SelectedItem = null;
                    // clear the selection

                }

            }

        }




    }
}
