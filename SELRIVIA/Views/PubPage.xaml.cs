/*
 * Shows the football fixtures of a chosen date, each with a predicted outcome, fetched as JSON
 * from a web service and filtered by odds ranges and More/Less ranges chosen in pickers. The
 * content stays hidden until the ad-closed handler runs; that handler reveals it, gives every
 * filter picker its first entry and runs the first load. The date picker, a combo box and the
 * filter-panel buttons each reload through LoadGames(1). LoadGames reads every picker, builds one
 * query URL, deserializes the reply into cjogosdia, rewrites each Fixture's display fields (league
 * flag and name, row colours, status text, score, prediction text and verdict colours) and binds
 * the list. The pickers, calendario, seltip and ListViewtodaygames are the state these methods
 * share, so every picker must hold a selection before any load runs.
 */
using static SELRIVIA.Models.cEntityGames;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json;

namespace SELRIVIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PubPage : ContentPage
    {

        #region PubPage
        /// <summary>
        /// Builds the controls named in XAML, such as the pickers, calendario and
        /// ListViewtodaygames, which every other method here reads or sets.
        /// </summary>
        public PubPage()
        {
            InitializeComponent();
        }
        #endregion

        private async void myAds_AdsClosed(object sender, EventArgs e)
        {
            // The alert is awaited, so the content panel appears and the first load starts only
            // after the user dismisses it.
            await DisplayAlert("ATENÇÃO", "ACESSO A PROGNOSTICOS GARANTIDO DURANTE ESTA SESSÃO", "OK");
            _MainAds.IsVisible = false;
            _Conteudo.IsVisible = true;
            IsBusy = false;

            // PT and BR both give the Portuguese title; any other language value gives the English
            // one.
            if ((App._AppLang == "PT") || (App._AppLang == "BR"))
            {
                Title = "Prognósticos";
            }
            else
            {
                Title = "Predictions";
            }

            // All ten odds pickers and all twelve More/Less pickers get index 0 because LoadGames
            // calls SelectedItem.ToString() on each of them before its try block, so each one
            // needs a selected item.
            _Picker1From.SelectedIndex = 0;
            _Picker2From.SelectedIndex = 0;
            _Picker1XFrom.SelectedIndex = 0;
            _Picker12From.SelectedIndex = 0;
            _PickerX2From.SelectedIndex = 0;
            _Picker1To.SelectedIndex = 0;
            _Picker2To.SelectedIndex = 0;
            _Picker1XTo.SelectedIndex = 0;
            _Picker12To.SelectedIndex = 0;
            _PickerX2To.SelectedIndex = 0;
            _PickerMore05From.SelectedIndex = 0;
            _PickerMore05To.SelectedIndex = 0;
            _PickerMore15From.SelectedIndex = 0;
            _PickerMore15To.SelectedIndex = 0;
            _PickerMore25From.SelectedIndex = 0;
            _PickerMore25To.SelectedIndex = 0;
            _PickerLess05From.SelectedIndex = 0;
            _PickerLess05To.SelectedIndex = 0;
            _PickerLess15From.SelectedIndex = 0;
            _PickerLess15To.SelectedIndex = 0;
            _PickerLess25From.SelectedIndex = 0;
            _PickerLess25To.SelectedIndex = 0;

            // Runs the first load with those default filters; the argument 1 selects the
            // web-service branch in LoadGames.
            LoadGames(1);
        }
        #region calendario_DateSelected
        private void calendario_DateSelected(object sender, DateChangedEventArgs e)
        {
            // Reloads with the current filters; LoadGames reads calendario.Date itself rather than
            // the event argument.
            LoadGames(1);
        }
        #endregion

        #region _ComboEscolha_SelectedIndexChanged_1
        private void _ComboEscolha_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            // Reloads with the current date, tip and filters; because LoadGames is async void,
            // this handler returns as soon as the request is under way.
            LoadGames(1);
        }
        #endregion
        
        #region ListaApostas_SelectionChanged
        private void ListaApostas_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
        #endregion

        #region LoadGames
        /// <summary>
        /// Carrega os jogos da data escolhida
        /// </summary>
        private async void LoadGames(int _LoadDataFromDb)
        {
            // Callers cannot await this method: each one gets control back when the GET starts.
            // The list is cleared and the loading panel is shown first, so old rows stay hidden
            // while the request runs.
            ListViewtodaygames.ItemsSource = null;
            ActivityIndicator1.IsRunning = true;
            ListViewtodaygames.IsVisible = false;
            _Loading.IsVisible = true;

            // Each filter bound is the text of the picker's selected item; a picker with no
            // selection makes its ToString call throw here, before the try block.
            var _o1From = _Picker1From.SelectedItem.ToString();
            var _o1To = _Picker1To.SelectedItem.ToString();
            var _o2From = _Picker2From.SelectedItem.ToString();
            var _o2To = _Picker2To.SelectedItem.ToString();
            var _o1XFrom = _Picker1XFrom.SelectedItem.ToString();
            var _o1XTo = _Picker1XTo.SelectedItem.ToString();
            var _oX2From = _PickerX2From.SelectedItem.ToString();
            var _oX2To = _PickerX2To.SelectedItem.ToString();
            var _o12From = _Picker12From.SelectedItem.ToString();
            var _o12To = _Picker12To.SelectedItem.ToString();

            var _mor05From = _PickerMore05From.SelectedItem.ToString();
            var _mor05To = _PickerMore05To.SelectedItem.ToString();
            var _mor15From = _PickerMore15From.SelectedItem.ToString();
            var _mor15To = _PickerMore15To.SelectedItem.ToString();
            var _mor25From = _PickerMore25From.SelectedItem.ToString();
            var _mor25To = _PickerMore25To.SelectedItem.ToString();

            var _less05From = _PickerLess05From.SelectedItem.ToString();
            var _less05To = _PickerLess05To.SelectedItem.ToString();
            var _less15From = _PickerLess15From.SelectedItem.ToString();
            var _less15To = _PickerLess15To.SelectedItem.ToString();
            var _less25From = _PickerLess25From.SelectedItem.ToString();
            var _less25To = _PickerLess25To.SelectedItem.ToString();

            IsBusy = true;
            try
            {
                // One HttpClient is made per load and disposed when the using block ends.
                using (var client = new HttpClient())
                {
                    cjogosdia posts = new cjogosdia();
                    List<Fixture> _favorites = new List<Fixture>();
                    
                    List<Fixture> _mygames = new List<Fixture>();

                    string _Tip = "";

                    string _GameDate = calendario.Date.ToString();
                    _GameDate = _GameDate.Substring(0, 10);
                    _GameDate = _GameDate.Replace("/", "-");
                    // This last assignment replaces the string built just above, so the date sent
                    // is always day-month-year with zero padding, e.g. day 7 of month 3 gives
                    // 07-03 followed by the four-digit year.
                    _GameDate = calendario.Date.ToString("dd-MM-yyyy");

                    // A value of 1 sends the query; any other value takes the else branch.
                    if (_LoadDataFromDb == 1) //em base de dados
                    {
                        // The tip picker's selected item is cast straight to string; when nothing
                        // is selected the query asks for ALL.
                        _Tip = (string)seltip.SelectedItem;
                        if(_Tip == null)
                        {
                            _Tip = "ALL";
                        }
                        // Each market adds a from/to pair named _I and _F: Filtro1, Filtro2,
                        // Filtro1X, Filtro2X (from the X2 pickers) and Filtro12 for the odds,
                        // Filtro05/15/25 for the More pickers and Filtro05L/15L/25L for the Less
                        // pickers.
                        string url = "https://webservice1.example/api/Content/GetMyGamesByDate?_GameDate=" + _GameDate + "&_Tip=" + _Tip + "&Filtro1_I=" + _o1From + "&Filtro1_F=" + _o1To + "&Filtro2_I=" + _o2From + "&Filtro2_F=" + _o2To + "&Filtro1X_I=" + _o1XFrom + "&Filtro1X_F=" + _o1XTo + "&Filtro2X_I=" + _oX2From + "&Filtro2X_F=" + _oX2To + "&Filtro12_I=" + _o12From + "&Filtro12_F=" + _o12To + "&Filtro05_I=" + _mor05From + "&Filtro05_F=" + _mor05To + "&Filtro15_I=" + _mor15From + "&Filtro15_F=" + _mor15To + "&Filtro25_I=" + _mor25From + "&Filtro25_F=" + _mor25To + "&Filtro05L_I=" + _less05From + "&Filtro05L_F=" + _less05To + "&Filtro15L_I=" + _less15From + "&Filtro15L_F=" + _less15To + "&Filtro25L_I=" + _less25From + "&Filtro25L_F=" + _less25To;
                        try
                        {
                            // The built URL passes through App.fUrl before the GET. The JSON reply
                            // is then mapped onto cjogosdia, and NullValueHandling.Ignore skips
                            // null JSON values, so those properties keep their defaults.
                            string result = await client.GetStringAsync(App.fUrl(url));
                            posts = JsonConvert.DeserializeObject<cjogosdia>(result, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                        }
                        catch (Exception ex)
                        {
                            // A failed request or bad JSON goes on to the outer catch, which
                            // shows it.
                            throw;
                        }
                    }
                    else
                    {
                        // Starts a separate load that runs on its own without being awaited; this
                        // call then continues below with the newly constructed cjogosdia.
                        LoadGames(1);
                    }
                    // _oddacertada holds the odd of the predicted market for the current row and
                    // _valorperc its percentage. _oddaposta is not changed anywhere in this
                    // method.
                    Decimal _oddacertada = 0.0M;
                    Decimal _oddaposta = 0.0M;
                    Decimal _valorperc = 0.0M;
                    // Both counts give the same number; with zero fixtures the loop is skipped and
                    // the empty list is bound.
                    int contaputos = posts.fixtures.Count();
                    int _matchcount = posts.fixtures.Count();
                    if (_matchcount > 0)
                    {
                        // Each fixture is rewritten in place, and the list view binds to these
                        // display properties once the loop ends.
                        for (int i = 0; i < posts.fixtures.Count(); i++)
                        {
                            // Each known league code gets a flag asset and a display name, and
                            // imagem copies the flag path. A code not listed keeps the values the
                            // service sent.
                            if (posts.fixtures[i].liga == "PPL")
                            {
                                posts.fixtures[i].contry_img = "Assets/portugal_R.gif";
                                posts.fixtures[i].leagueName = "Portugal - Liga BWIN";
                                posts.fixtures[i].imagem = posts.fixtures[i].contry_img;
                            }
                            if (posts.fixtures[i].liga == "PL")
                            {
                                posts.fixtures[i].contry_img = "Assets/inglaterra_R.gif";
                                posts.fixtures[i].leagueName = "England - Premier League";
                                posts.fixtures[i].imagem = posts.fixtures[i].contry_img;
                            }
                            if (posts.fixtures[i].liga == "ELC")
                            {
                                posts.fixtures[i].contry_img = "Assets/inglaterra_R.gif";
                                posts.fixtures[i].leagueName = "England - Championship";
                                posts.fixtures[i].imagem = posts.fixtures[i].contry_img;
                            }
                            if (posts.fixtures[i].liga == "PD")
                            {
                                posts.fixtures[i].contry_img = "Assets/espanha_R.gif";
                                posts.fixtures[i].leagueName = "Spain - La Liga";
                                posts.fixtures[i].imagem = posts.fixtures[i].contry_img;
                            }
                            if (posts.fixtures[i].liga == "SA")
                            {
                                posts.fixtures[i].contry_img = "Assets/italia_R.gif";
                                posts.fixtures[i].leagueName = "Italy - Serie A";
                                posts.fixtures[i].imagem = posts.fixtures[i].contry_img;
                            }
                            if (posts.fixtures[i].liga == "BL1")
                            {
                                posts.fixtures[i].contry_img = "Assets/alemanha_R.gif";
                                posts.fixtures[i].leagueName = "Germany - Bundesliga ";
                                posts.fixtures[i].imagem = posts.fixtures[i].contry_img;
                            }
                            if (posts.fixtures[i].liga == "BSA")
                            {
                                posts.fixtures[i].contry_img = "Assets/brasil_R.gif";
                                posts.fixtures[i].leagueName = "Brazil - Série A";
                                posts.fixtures[i].imagem = posts.fixtures[i].contry_img;
                            }
                            if (posts.fixtures[i].liga == "BSB")
                            {
                                posts.fixtures[i].contry_img = "Assets/brasil_R.gif";
                                posts.fixtures[i].leagueName = "Brazil - Série B";
                                posts.fixtures[i].imagem = posts.fixtures[i].contry_img;
                            }
                            if (posts.fixtures[i].liga == "DED")
                            {
                                posts.fixtures[i].contry_img = "Assets/holanda_R.gif";
                                posts.fixtures[i].leagueName = "Holland - Eredivisie";
                                posts.fixtures[i].imagem = posts.fixtures[i].contry_img;

                            }
                            if (posts.fixtures[i].liga == "FL1")
                            {
                                posts.fixtures[i].contry_img = "Assets/franca_R.gif";
                                posts.fixtures[i].leagueName = "France - Ligue 1 ";
                                posts.fixtures[i].imagem = posts.fixtures[i].contry_img;
                            }
                            if (posts.fixtures[i].liga == "MLS")
                            {
                                posts.fixtures[i].contry_img = "Assets/icons8eua60.png";
                                posts.fixtures[i].leagueName = "United States - MLS ";
                                posts.fixtures[i].imagem = posts.fixtures[i].contry_img;
                            }

                            // The percentages arrive as decimal text, such as "45.00". Keeping
                            // the whole part lets the int.Parse calls below succeed ("45.00" and
                            // "45.50" become "45").
                            posts.fixtures[i].vitoriascasa = posts.fixtures[i].vitoriascasa.Split('.')[0];
                            posts.fixtures[i].empatescasa = posts.fixtures[i].empatescasa.Split('.')[0];
                            posts.fixtures[i].derrotascasa = posts.fixtures[i].derrotascasa.Split('.')[0];

                            // Odd indexes get a light grey (#f5f5f5) background with Black text
                            // and even indexes get White, so the rows alternate starting with
                            // White at index 0.
                            if ((i % 2 != 0))
                            {
                                posts.fixtures[i].cBgColor = "#f5f5f5";
                                posts.fixtures[i].cFrColor = "Black";
                                posts.fixtures[i].BgOdd1 = "#f5f5f5";
                                posts.fixtures[i].BgOdd1X = "#f5f5f5";
                                posts.fixtures[i].BgOdd12 = "#f5f5f5";
                                posts.fixtures[i].BgOdd2 = "#f5f5f5";
                                posts.fixtures[i].BgOddX = "#f5f5f5";
                                posts.fixtures[i].BgOddX2 = "#f5f5f5";
                            }
                            else
                            {
                                posts.fixtures[i].cBgColor = "White";
                                posts.fixtures[i].cFrColor = "White";
                                posts.fixtures[i].BgOdd1 = "White";
                                posts.fixtures[i].BgOdd1X = "White";
                                posts.fixtures[i].BgOdd12 = "White";
                                posts.fixtures[i].BgOdd2 = "White";
                                posts.fixtures[i].BgOddX = "White";
                                posts.fixtures[i].BgOddX2 = "White";
                            }

                            // Status 2 shows SCHEDULE with dashes for the score and 3 shows
                            // INPLAY. Every other value, including 1, shows FINISH with the final
                            // goals.
                            if (posts.fixtures[i].status == 2)
                            {
                                posts.fixtures[i].gameStatus = "SCHEDULE";
                                posts.fixtures[i].casagolosmarcadosAlfa = "-";
                                posts.fixtures[i].casagolossofridosAlfa = "-";
                            }
                            else if((posts.fixtures[i].status == 3))
                            {
                                posts.fixtures[i].gameStatus = "INPLAY";
                                posts.fixtures[i].casagolosmarcadosAlfa = posts.fixtures[i].finalgolosmarcados.ToString();
                                posts.fixtures[i].casagolossofridosAlfa = posts.fixtures[i].finalgolossofridos.ToString();
                            }

                            else
                            {
                                posts.fixtures[i].gameStatus = "FINISH";
                                posts.fixtures[i].casagolosmarcadosAlfa = posts.fixtures[i].finalgolosmarcados.ToString();
                                posts.fixtures[i].casagolossofridosAlfa = posts.fixtures[i].finalgolossofridos.ToString();
                            }
                            // In-play rows switch to Yellow after the alternating colours have
                            // been set, and that Yellow replaces the row's background.
                            if ((posts.fixtures[i].status == 3)) //inplay
                            {
                                posts.fixtures[i].cBgColor = "Yellow";
                                posts.fixtures[i].cFrColor = "Black";
                            }

                            // Keeps hours and minutes, e.g. 20:45:00 becomes 20:45; the time text
                            // must be at least five characters long.
                            posts.fixtures[i]._time = posts.fixtures[i]._time.Substring(0, 5);
                            // Built for every status, including scheduled games, e.g. 2 and 1 give
                            // 2-1.
                            posts.fixtures[i].gameResult = posts.fixtures[i].finalgolosmarcados.ToString() + "-" + posts.fixtures[i].finalgolossofridos.ToString();
                            _oddacertada = 0.0M;

                            // All odd cells start as Black text on the row's background, and the
                            // prediction text as Black, so only the block that matches the
                            // prediction changes a colour.
                            posts.fixtures[i].FgOdd1 = "Black";
                            posts.fixtures[i].FgOdd1X = "Black";
                            posts.fixtures[i].FgOdd12 = "Black";
                            posts.fixtures[i].FgOdd2 = "Black";
                            posts.fixtures[i].FgOddX = "Black";
                            posts.fixtures[i].FgOddX2 = "Black";
                            // These lines replace the backgrounds set in the alternating-row step,
                            // so each odd cell shows cBgColor, including the Yellow given to
                            // in-play rows.
                            posts.fixtures[i].BgOdd1 = posts.fixtures[i].cBgColor;
                            posts.fixtures[i].BgOdd1X = posts.fixtures[i].cBgColor;
                            posts.fixtures[i].BgOdd12 = posts.fixtures[i].cBgColor;
                            posts.fixtures[i].BgOdd2 = posts.fixtures[i].cBgColor;
                            posts.fixtures[i].BgOddX = posts.fixtures[i].cBgColor;
                            posts.fixtures[i].BgOddX2 = posts.fixtures[i].cBgColor;
                            posts.fixtures[i].FgPrevisao = "Black";

                            //1
                            if ((posts.fixtures[i].prevgolosh == "1") && (posts.fixtures[i].prevgolosa == ""))
                            {
                                // prevgolosh "1" with an empty prevgolosa selects the home-win
                                // market. Its percentage is vitoriascasa, e.g. "45" gives textperc
                                // 45, and an Odd1 of 1.85 gives textodd (1.85). The six
                                // prevgolosh/prevgolosa pairs checked in turn are mutually
                                // exclusive, so at most one block changes a row; any other pair
                                // leaves textresult, textperc and textodd as the service sent
                                // them.
                                _valorperc = (decimal)(int.Parse(posts.fixtures[i].vitoriascasa));
                                _oddacertada = posts.fixtures[i].Odd1;
                                posts.fixtures[i].textresult = "1";
                                posts.fixtures[i].textperc = _valorperc.ToString();
                                posts.fixtures[i].textodd = "(" + _oddacertada.ToString() + ")";
                                posts.fixtures[i].BgOdd1 = "Green";
                                posts.fixtures[i].FgOdd1 = "Black";

                                // Only status 1 gets a verdict. Other statuses keep the Green cell
                                // with Black text. Here home goals greater than away goals turn
                                // the cell and the prediction text Green, and anything else turns
                                // them Red: 2-1 is Green, 1-1 is Red.
                                if (posts.fixtures[i].status == 1)
                                {
                                    if (posts.fixtures[i].finalgolosmarcados > posts.fixtures[i].finalgolossofridos)
                                    {
                                        posts.fixtures[i].BgOdd1 = "Green";
                                        posts.fixtures[i].FgOdd1 = "White";
                                        posts.fixtures[i].FgPrevisao = "Green";
                                    }
                                    else
                                    {
                                        posts.fixtures[i].BgOdd1 = "Red";
                                        posts.fixtures[i].FgOdd1 = "White";
                                        posts.fixtures[i].FgPrevisao = "Red";
                                    }
                                }
                                
                            }
                            //1X
                            if ((posts.fixtures[i].prevgolosh == "1") && (posts.fixtures[i].prevgolosa == "X"))
                            {
                                posts.fixtures[i].BgOdd1X = "Green";
                                posts.fixtures[i].FgOdd1X = "Black";
                                // 1X adds the home-win and draw percentages, e.g. 45 and 25 give
                                // 70.
                                _valorperc = (decimal)(int.Parse(posts.fixtures[i].vitoriascasa) + int.Parse(posts.fixtures[i].empatescasa));
                                _oddacertada = posts.fixtures[i].Odd1x;
                                posts.fixtures[i].textresult = "1X";
                                posts.fixtures[i].textperc = _valorperc.ToString();
                                posts.fixtures[i].textodd = "(" + _oddacertada.ToString() + ")";
                                if (posts.fixtures[i].status == 1)
                                {
                                    // Using >= counts a draw as a hit: 1-1 is Green, 0-1 is Red.
                                    if (posts.fixtures[i].finalgolosmarcados >= posts.fixtures[i].finalgolossofridos)
                                    {
                                        posts.fixtures[i].BgOdd1X = "Green";
                                        posts.fixtures[i].FgOdd1X = "White";
                                        posts.fixtures[i].FgPrevisao = "Green";
                                    }
                                    else
                                    {
                                        posts.fixtures[i].BgOdd1X = "Red";
                                        posts.fixtures[i].FgOdd1X = "White";
                                        posts.fixtures[i].FgPrevisao = "Red";
                                    }
                                }

                            }
                            //2
                            if ((posts.fixtures[i].prevgolosh == "") && (posts.fixtures[i].prevgolosa == "2"))
                            {
                                posts.fixtures[i].BgOdd2 = "Green";
                                posts.fixtures[i].FgOdd2 = "Black";
                                // The 2 market shows derrotascasa alone as its percentage.
                                _valorperc = (decimal)(int.Parse(posts.fixtures[i].derrotascasa));
                                _oddacertada = posts.fixtures[i].Odd2;
                                posts.fixtures[i].textresult = "2";
                                posts.fixtures[i].textperc = _valorperc.ToString();
                                posts.fixtures[i].textodd = "(" + _oddacertada.ToString() + ")";

                                if (posts.fixtures[i].status == 1)
                                {
                                    // A hit only when away goals are higher than home goals: 0-2
                                    // is Green, 1-1 is Red.
                                    if (posts.fixtures[i].finalgolosmarcados < posts.fixtures[i].finalgolossofridos)
                                    {
                                        posts.fixtures[i].BgOdd2 = "Green";
                                        posts.fixtures[i].FgOdd2 = "White";
                                        posts.fixtures[i].FgPrevisao = "Green";
                                    }
                                    else
                                    {
                                        posts.fixtures[i].BgOdd2 = "Red";
                                        posts.fixtures[i].FgOdd2 = "White";
                                        posts.fixtures[i].FgPrevisao = "Red";
                                    }
                                }
                                
                            }
                            //X2
                            if ((posts.fixtures[i].prevgolosh == "X") && (posts.fixtures[i].prevgolosa == "2"))
                            {
                                posts.fixtures[i].BgOddX2 = "Green";
                                posts.fixtures[i].FgOddX2 = "Black";
                                // X2 adds derrotascasa and empatescasa, e.g. 30 and 25 give 55.
                                _valorperc = (decimal)(int.Parse(posts.fixtures[i].derrotascasa) + int.Parse(posts.fixtures[i].empatescasa));
                                _oddacertada = posts.fixtures[i].Oddx2;
                                posts.fixtures[i].textresult = "X2";
                                posts.fixtures[i].textperc = _valorperc.ToString();
                                posts.fixtures[i].textodd = "(" + _oddacertada.ToString() + ")";
                                if (posts.fixtures[i].status == 1)
                                {
                                    // Using <= counts a draw as a hit: 2-2 is Green, 2-1 is Red.
                                    if (posts.fixtures[i].finalgolosmarcados <= posts.fixtures[i].finalgolossofridos)
                                    {
                                        posts.fixtures[i].BgOddX2 = "Green";
                                        posts.fixtures[i].FgOddX2 = "White";
                                        posts.fixtures[i].FgPrevisao = "Green";
                                    }
                                    else
                                    {
                                        posts.fixtures[i].BgOddX2 = "Red";
                                        posts.fixtures[i].FgOddX2 = "White";
                                        posts.fixtures[i].FgPrevisao = "Red";
                                    }
                                }

                            }
                            //12
                            if ((posts.fixtures[i].prevgolosh == "1") && (posts.fixtures[i].prevgolosa == "2"))
                            {
                                posts.fixtures[i].BgOdd12 = "Green";
                                posts.fixtures[i].FgOdd12 = "Black";
                                // 12 adds vitoriascasa and derrotascasa and leaves out
                                // empatescasa, e.g. 45 and 30 give 75.
                                _valorperc = (decimal)(int.Parse(posts.fixtures[i].vitoriascasa) + int.Parse(posts.fixtures[i].derrotascasa));
                                _oddacertada = posts.fixtures[i].Odd12;
                                posts.fixtures[i].textresult = "12";
                                posts.fixtures[i].textperc = _valorperc.ToString();
                                posts.fixtures[i].textodd = "(" + _oddacertada.ToString() + ")";
                                
                                if (posts.fixtures[i].status == 1)
                                {
                                    // Any result other than a draw is a hit: 3-1 and 0-2 are
                                    // Green, 1-1 is Red.
                                    if (posts.fixtures[i].finalgolosmarcados != posts.fixtures[i].finalgolossofridos)
                                    {
                                        posts.fixtures[i].BgOdd12 = "Green";
                                        posts.fixtures[i].FgOdd12 = "White";
                                        posts.fixtures[i].FgPrevisao = "Green";
                                    }
                                    else
                                    {
                                        posts.fixtures[i].BgOdd12 = "Red";
                                        posts.fixtures[i].FgOdd12 = "White";
                                        posts.fixtures[i].FgPrevisao = "Red";
                                    }
                                }
                            }
                            //X
                            if ((posts.fixtures[i].prevgolosh == "X") && (posts.fixtures[i].prevgolosa == ""))
                            {
                                // X shows empatescasa alone as its percentage.
                                _valorperc = (decimal)(int.Parse(posts.fixtures[i].empatescasa));
                                _oddacertada = posts.fixtures[i].Oddx;
                                posts.fixtures[i].textresult = "X";
                                posts.fixtures[i].textperc = _valorperc.ToString();
                                posts.fixtures[i].textodd ="(" + _oddacertada.ToString() + ")";
                                posts.fixtures[i].BgOddX = "Green";
                                posts.fixtures[i].FgOddX = "Black";

                                if (posts.fixtures[i].status == 1)
                                {
                                    // Only an exact draw is a hit, e.g. 0-0 is Green and 1-0 is
                                    // Red.
                                    if (posts.fixtures[i].finalgolosmarcados == posts.fixtures[i].finalgolossofridos)
                                    {
                                        posts.fixtures[i].BgOddX = "Green";
                                        posts.fixtures[i].FgOddX = "White";
                                        posts.fixtures[i].FgPrevisao = "Green";
                                    }
                                    else
                                    {
                                        posts.fixtures[i].BgOddX = "Red";
                                        posts.fixtures[i].FgOddX = "White";
                                        posts.fixtures[i].FgPrevisao = "Red";
                                    }
                                }
                            }

                            // Formats _oddaposta with no decimal places; since it stays 0.0 in
                            // this method, every row's gameBet is 0.
                            posts.fixtures[i].gameBet = _oddaposta.ToString("0");

                        }
                        
                    }

                    // The list is assigned only after every row has been formatted. An exception
                    // inside the loop skips this line, so the list stays empty after being cleared
                    // at the start of the method, and the catch below shows the error.
                    ListViewtodaygames.ItemsSource = posts.fixtures;
                }
            }
            catch (Exception ex)
            {
                // Shows ex.ToString(), which is the full exception text with its stack trace. Once
                // the alert closes, the finally block still runs.
                ActivityIndicator1.IsRunning = false;
                IsBusy = false;
                await DisplayAlert("ATENÇÃO", ex.ToString(), "OK");
            }
            finally
            {
                // Runs on success and after the error alert alike, so the list is shown again and
                // the loading panel hidden either way.
                ActivityIndicator1.IsRunning = false;
                IsBusy = false;
                _Loading.IsVisible = false;
                ListViewtodaygames.IsVisible = true;
            }
        }
        #endregion

        #region Button_Clicked_12
        private void Button_Clicked_12(object sender, EventArgs e)
        {
            // Hides the filter panel without reloading, so picker changes made in it take effect
            // only on a later load.
            _OddFilter.IsVisible = false;
        }
        #endregion

        #region Button_Clicked_13
        private void Button_Clicked_13(object sender, EventArgs e)
        {
            // Every More/Less and odds picker goes back to its first entry before the reload, so
            // the query uses index 0 of each.
            _PickerLess25To.SelectedIndex = 0;
            _PickerLess15To.SelectedIndex = 0;
            _PickerLess05To.SelectedIndex = 0;
            _PickerMore25To.SelectedIndex = 0;
            _PickerMore15To.SelectedIndex = 0;
            _PickerMore05To.SelectedIndex = 0;

            _PickerLess25From.SelectedIndex = 0;
            _PickerLess15From.SelectedIndex = 0;
            _PickerLess05From.SelectedIndex = 0;
            _PickerMore25From.SelectedIndex = 0;
            _PickerMore15From.SelectedIndex = 0;
            _PickerMore05From.SelectedIndex = 0;

            _Picker12To.SelectedIndex = 0;
            _Picker12From.SelectedIndex = 0;
            _PickerX2To.SelectedIndex = 0;
            _PickerX2From.SelectedIndex = 0;
            _Picker1XTo.SelectedIndex = 0;
            _Picker1XFrom.SelectedIndex = 0;
            _Picker2To.SelectedIndex = 0;
            _Picker2From.SelectedIndex = 0;
            _Picker1To.SelectedIndex = 0;
            _Picker1From.SelectedIndex = 0;

            LoadGames(1);
            // The panel is hidden as soon as the load has started; LoadGames keeps running after
            // this handler returns.
            _OddFilter.IsVisible = false;
        }
        #endregion

        #region Button_Clicked_14
        private void Button_Clicked_14(object sender, EventArgs e)
        {
            // Applies the picker values as they stand, then hides the panel while the request is
            // still running.
            LoadGames(1);
            _OddFilter.IsVisible = false;
        }
        #endregion

        #region Menu1_Activated
        private void Menu1_Activated(object sender, EventArgs e)
        {

        }
        #endregion

        #region ToolbarItem_Clicked_1
        private void ToolbarItem_Clicked_1(object sender, EventArgs e)
        {
            // Toggles the filter panel; showing or hiding it starts no load.
            if (_OddFilter.IsVisible == true)
            {
                _OddFilter.IsVisible = false;
            }
            else 
            {
                _OddFilter.IsVisible = true;
            }
        }
        #endregion

        #region ToolbarItem_Clicked

        private void ToolbarItem_Clicked(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
