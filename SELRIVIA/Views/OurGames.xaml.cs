/*
 * Loads a day's football fixtures with their predictions and odds into one of two list views, and
 * opens a statistics page when a fixture is tapped. LoadGames does the main work. It reads the
 * chosen date, tip and eleven from/to picker ranges, and gets the fixtures either from a web
 * request or from the MyLocalGames.json cache. It then marks favourites read by fLoadMyFavorites
 * from MyFavorites.json, fills the display fields of every fixture and binds the list chosen by
 * _ModoBet. The date picker always triggers a fetch, which rewrites the cache; the toolbar button
 * flips _ModoBet and redraws from the cache.
 */
using SELRIVIA.Models;
using static SELRIVIA.Models.cEntityGames;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;

namespace SELRIVIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OurGames : ContentPage
    {
        // 0 shows ListViewtodaygames (predictions), 1 ListViewtodaygames2 (odds).
        int _ModoBet = 0;
        int _Inicio;
        bool _LoadFirsttime = true;

        /// <summary>
        /// Fills the active list for the date in calendario. An argument of 1 fetches from the
        /// server and rewrites the cache; any other value reads the cache and filters it in memory
        /// by tip. Both paths then run the same enrichment loop over posts.fixtures. The method is
        /// async void, so callers such as the event handlers below do not wait for it, and it sets
        /// the visibility of both lists itself in finally.
        /// </summary>
        private async void LoadGames(int _LoadDataFromDb)
        {
            // Only the list for the current mode is cleared; the other list keeps its last rows
            // but is hidden in finally.
            if (_ModoBet == 0) {
                ListViewtodaygames.ItemsSource = null;
            }
            if (_ModoBet == 1)
            {
                ListViewtodaygames2.ItemsSource = null;
            }

            // ListViewtodaygames is hidden whatever the mode; finally shows it again or swaps in
            // ListViewtodaygames2, depending on _ModoBet.
            ActivityIndicator1.IsRunning = true;
            ListViewtodaygames.IsVisible = false;
            _Loading.IsVisible = true;

            // Every picker needs a selection here, because these reads run before the try and a
            // null SelectedItem would throw outside its handler. The texts become the from/to
            // bounds of each market in the query.
            string _strSelFrom = _Picker1From.SelectedItem.ToString();
            string _strSelTo = _Picker1To.SelectedItem.ToString();
            string _strSelFrom2 = _Picker2From.SelectedItem.ToString();
            string _strSelTo2 = _Picker2To.SelectedItem.ToString();
            string _strSelFrom3 = _Picker1XFrom.SelectedItem.ToString();
            string _strSelTo3 = _Picker1XTo.SelectedItem.ToString();
            string _strSelFrom4 = _PickerX2From.SelectedItem.ToString();
            string _strSelTo4 = _PickerX2To.SelectedItem.ToString();
            string _strSelFrom5 = _Picker12From.SelectedItem.ToString();
            string _strSelTo5 = _Picker12To.SelectedItem.ToString();
            string _strSelFrom6 = _PickerMore05From.SelectedItem.ToString();
            string _strSelTo6 = _PickerMore05To.SelectedItem.ToString();
            string _strSelFrom7 = _PickerMore15From.SelectedItem.ToString();
            string _strSelTo7 = _PickerMore15To.SelectedItem.ToString();
            string _strSelFrom8 = _PickerMore25From.SelectedItem.ToString();
            string _strSelTo8 = _PickerMore25To.SelectedItem.ToString();
            string _strSelFrom9 = _PickerLess05From.SelectedItem.ToString();
            string _strSelTo9 = _PickerLess05To.SelectedItem.ToString();
            string _strSelFrom10 = _PickerLess15From.SelectedItem.ToString();
            string _strSelTo10 = _PickerLess15To.SelectedItem.ToString();
            string _strSelFrom11 = _PickerLess25From.SelectedItem.ToString();
            string _strSelTo11 = _PickerLess25To.SelectedItem.ToString();

            // Set before the try; both the catch and finally clear it again.
            this.IsBusy = true;
            try
            {

                // Disposed when the block ends; only the fetch path uses it.
                using (var client = new HttpClient())
                {

                    string url = "";
                    // posts starts as an empty cjogosdia. On the cache path with a named tip, only
                    // its fixtures list is replaced.
                    cjogosdia posts = new cjogosdia();
                    List<Fixture> postsTmp = new List<Fixture>();
                    List<cEntityFavorites> _ListUsersFavorites = new List<cEntityFavorites>();
                    List<Fixture> postsTmp2 = new List<Fixture>();
                    List<cEntityFavorites> _ListTmpFavorites = new List<cEntityFavorites>();
                    // Favourites are read from disk on every call, before either data path. Their
                    // gameid values are matched against each fixture's idgame in the loop below.
                    _ListTmpFavorites = fLoadMyFavorites();

                    // The cache is in the app's local data folder and holds the whole cjogosdia
                    // object serialized at the end of the last fetch.
                    string fileName = "MyLocalGames.json";
                    fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), fileName);

                    // This is a plain cast, so with no tip chosen the value is null. The fetch
                    // path sends null as ALL, and the switch on the cache path sends it to
                    // default.
                    string _IsSelTip = (String)seltip.SelectedItem;
                    string _IsSelFavorite = null;

                    string _tmp_dia = calendario.Date.ToString();
                    _tmp_dia = _tmp_dia.Substring(0, 10);
                    _tmp_dia = _tmp_dia.Replace("/", "-");
                    // Only this last assignment is used: the day in dd-MM-yyyy form, with a
                    // two-digit day and month joined by dashes, sent as _GameDate.
                    _tmp_dia = calendario.Date.ToString("dd-MM-yyyy");

                    // With no cache file yet, this call fetches and writes it.
                    if (!File.Exists(fileName)) { _LoadDataFromDb = 1; }

                    // Fetch path, also taken when no cache file existed yet.
                    if (_LoadDataFromDb == 1) {
                        if (_IsSelTip == null) {
                            // The query needs some tip value, so no selection is sent as ALL.
                            _IsSelTip = "ALL";
                        }

                        // The query carries the date, the tip, all eleven from/to pairs under
                        // their Filtro names, and App._utctime. The finished string passes through
                        // App.fUrl before the request.
                        url = "https://api.sportsdata.example/api/Content/GetMyGamesByDate?_GameDate=" + _tmp_dia
                            + "&_Tip=" + _IsSelTip + "&Filtro1_I=" + _strSelFrom + "&Filtro1_F=" + _strSelTo + "&Filtro2_I=" +
                            _strSelFrom2 + "&Filtro2_F=" + _strSelTo2 + "&Filtro1X_I=" + _strSelFrom3 + "&Filtro1X_F=" +
                            _strSelTo3 + "&Filtro2X_I=" + _strSelFrom4 + "&Filtro2X_F=" + _strSelTo4 + "&Filtro12_I=" +
                            _strSelFrom5 + "&Filtro12_F=" + _strSelTo5 + "&Filtro05_I=" + _strSelFrom6 + "&Filtro05_F=" +
                            _strSelTo6 + "&Filtro15_I=" + _strSelFrom7 + "&Filtro15_F=" + _strSelTo7 + "&Filtro25_I=" +
                            _strSelFrom8 + "&Filtro25_F=" + _strSelTo8 + "&Filtro05L_I=" + _strSelFrom9 + "&Filtro05L_F=" +
                            _strSelTo9 + "&Filtro15L_I=" + _strSelFrom10 + "&Filtro15L_F=" + _strSelTo10 + "&Filtro25L_I=" +
                            _strSelFrom11 + "&Filtro25L_F=" + _strSelTo11 + "&_Utc=" + App._utctime;

                        // A failed request or bad JSON goes on to the outer catch, which shows
                        // it.
                        try
                        {
                            var response = await client.GetStringAsync(App.fUrl(url));
                            // Null JSON values are skipped, so properties that are null in the
                            // answer keep whatever cjogosdia and Fixture give them on
                            // construction.
                            posts = JsonConvert.DeserializeObject<cjogosdia>(response, new JsonSerializerSettings
                            {
                                NullValueHandling = NullValueHandling.Ignore
                            });
                        }
                        catch (Exception ex)
                        {
                            throw;
                        }

                    }
                    else
                    {
                        // The cache file was checked above; a separate fetch is started only if
                        // it went missing since.
                        if (!File.Exists(fileName))
                        {
                           LoadGames(1);
                        }
                        else
                        {
                            // The file holds what the last fetch saved after enrichment, so fields
                            // such as vitoriascasa and _time are already trimmed. The loop below
                            // trims them again without change: "45" splits to "45", and "20:45"
                            // keeps its first five characters.
                            cjogosdia _local_Cjogos = JsonConvert.DeserializeObject<cjogosdia>(File.ReadAllText(fileName));

                            // Tip labels must match exactly, case included. Each named case copies
                            // the cached fixtures whose prediction pair matches; any other text,
                            // including null, shows every cached fixture through default. The
                            // cache holds what the last fetch returned, so filtering here can only
                            // narrow that set.
                            switch (_IsSelTip)
                            {
                                case "All":
                                    posts = _local_Cjogos;
                                    break;
                                // Away Win keeps the pair "" and "2", the same pair the loop below
                                // grades as prediction 2.
                                case "Away Win":
                                    foreach (Fixture c in _local_Cjogos.fixtures)
                                    {
                                        if (c.prevgolosh == "" && c.prevgolosa == "2")
                                        {
                                            var _tmpcjogos2 = c;
                                            postsTmp2.Add(_tmpcjogos2);
                                        }
                                        // posts.fixtures is pointed at postsTmp2 on every pass, so
                                        // after the loop it is the list of matches in cache order.
                                        posts.fixtures = postsTmp2;
                                    }
                                    break;
                                // Home Win keeps the pair "1" and "".
                                case "Home Win":
                                    foreach (Fixture c in _local_Cjogos.fixtures)
                                    {
                                        if (c.prevgolosh == "1" && c.prevgolosa == "")
                                        {
                                            var _tmpcjogos2 = c;
                                            postsTmp2.Add(_tmpcjogos2);
                                        }
                                        posts.fixtures = postsTmp2;
                                    }
                                    break;

                                // Draw keeps the pair "X" and "".
                                case "Draw":
                                    foreach (Fixture c in _local_Cjogos.fixtures)
                                    {
                                        if (c.prevgolosh == "X" && c.prevgolosa == "")
                                        {
                                            var _tmpcjogos2 = c;
                                            postsTmp2.Add(_tmpcjogos2);
                                        }
                                        posts.fixtures = postsTmp2;
                                    }
                                    break;
                                // Away Or Draw keeps the pair "X" and "2".
                                case "Away Or Draw":
                                    foreach (Fixture c in _local_Cjogos.fixtures)
                                    {
                                        if (c.prevgolosh == "X" && c.prevgolosa == "2")
                                        {
                                            var _tmpcjogos2 = c;
                                            postsTmp2.Add(_tmpcjogos2);
                                        }
                                        posts.fixtures = postsTmp2;
                                    }
                                    break;
                                // Home or Draw keeps the pair "1" and "X"; note the lower-case
                                // "or" in the label it must match.
                                case "Home or Draw":
                                    foreach (Fixture c in _local_Cjogos.fixtures)
                                    {
                                        if (c.prevgolosh == "1" && c.prevgolosa == "X")
                                        {
                                            var _tmpcjogos2 = c;
                                            postsTmp2.Add(_tmpcjogos2);
                                        }
                                        posts.fixtures = postsTmp2;
                                    }
                                    break;
                                // Home Or Away keeps the pair "1" and "2".
                                case "Home Or Away":
                                    foreach (Fixture c in _local_Cjogos.fixtures)
                                    {
                                        if (c.prevgolosh == "1" && c.prevgolosa == "2")
                                        {
                                            var _tmpcjogos2 = c;
                                            postsTmp2.Add(_tmpcjogos2);
                                        }
                                        posts.fixtures = postsTmp2;
                                    }
                                    break;
                                default:
                                    posts = _local_Cjogos;

                                    break;
                            }

                        }                                          

                    }

                    // exam_odd holds the decimal odd of the predicted market, and exam_odd1 holds
                    // the percentage shown beside it. Both are declared once and reassigned for
                    // each row by the matching prediction branch.
                    decimal exam_odd;
                    decimal exam_odd1;
                    decimal exam_odd2;

                    exam_odd = 0;
                    exam_odd1 = 0;
                    exam_odd2 = 0;

                    // Throws if posts.fixtures is null, for example when the answer holds no
                    // fixtures; the outer catch then clears the busy state and shows the error.
                    int _CountGames = posts.fixtures.Count();

                    // With zero fixtures the enrichment loop is skipped, and an empty list is
                    // bound.
                    if (posts.fixtures.Count() > 0)
                    {
                        for (var i = 0; i < posts.fixtures.Count(); i++)
                        {

                            //------------------------------------------------------------
                            //VERIFICA SE O JOGO ESTA FAVORITO
                            bool found = _ListTmpFavorites.Any(x => x.gameid == posts.fixtures[i].idgame);

                            // previsao joins the two prediction halves; for example "1" and "X"
                            // give "1X", and "" and "2" give "2".
                            posts.fixtures[i].previsao = posts.fixtures[i].prevgolosh + posts.fixtures[i].prevgolosa;

                            // Favourites get a yellow button and isfavorite 1, which the
                            // favourites filter further down keeps. All other rows are set to
                            // transparent and 0, overriding whatever the source held.
                            if (found == true)
                            {
                                posts.fixtures[i].corbutao = "Yellow";
                                posts.fixtures[i].isfavorite = 1;
                            }
                            else {
                                posts.fixtures[i].isfavorite = 0;
                                posts.fixtures[i].corbutao = "Transparent";
                            }

                            //------------------------------------------------------------
                            //VERIFICA AS COMPETICOES
                            if (posts.fixtures[i].liga == "PPL")
                            {
                                // Each known league code sets the flag image, display name and
                                // imagem to matching values. A code not listed keeps the values it
                                // came with. The checks are independent ifs on distinct codes, so
                                // at most one of them applies.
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

                            // The percentages come as text like "45.00"; keeping the whole part
                            // leaves "45" so int.Parse below accepts it, and "45.50" gives "45".
                            posts.fixtures[i].vitoriascasa = posts.fixtures[i].vitoriascasa.Split('.')[0];
                            posts.fixtures[i].empatescasa = posts.fixtures[i].empatescasa.Split('.')[0];
                            posts.fixtures[i].derrotascasa = posts.fixtures[i].derrotascasa.Split('.')[0];

                            // Alternate row shading: odd indexes are light grey, even ones white.
                            if (i % 2 != 0)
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
                            // Status 2 is scheduled and shows dashes for the score, and 3 is in
                            // play. Every other value, 1 included, is labelled FINISH and shows
                            // the final goals. Only status 1 is graded green or red further down.
                            if (posts.fixtures[i].status == 2)
                            {
                                posts.fixtures[i].gameStatus = "SCHEDULE";
                                posts.fixtures[i].casagolosmarcadosAlfa = "-";
                                posts.fixtures[i].casagolossofridosAlfa = "-";
                            }
                            else if (posts.fixtures[i].status == 3)
                            {
                                posts.fixtures[i].gameStatus = "INPLAY";
                                // In-play rows show the goal counts as they stood when the data
                                // was loaded, converted to text.
                                posts.fixtures[i].casagolosmarcadosAlfa = posts.fixtures[i].finalgolosmarcados.ToString();
                                posts.fixtures[i].casagolossofridosAlfa = posts.fixtures[i].finalgolossofridos.ToString();
                            }
                            else
                            {
                                posts.fixtures[i].gameStatus = "FINISH";
                                posts.fixtures[i].casagolosmarcadosAlfa = posts.fixtures[i].finalgolosmarcados.ToString();
                                posts.fixtures[i].casagolossofridosAlfa = posts.fixtures[i].finalgolossofridos.ToString();
                            }

                            if (posts.fixtures[i].status == 3)
                            {
                                // This runs after the shading, so in-play rows turn yellow with
                                // black text whatever their index. The odd cells below copy
                                // cBgColor, so they turn yellow too.
                                posts.fixtures[i].cBgColor = "Yellow";
                                posts.fixtures[i].cFrColor = "Black";
                            }


                            // _time needs at least five characters; for example "20:45:00" becomes
                            // "20:45". A shorter value throws, and the outer catch reports it.
                            posts.fixtures[i]._time = posts.fixtures[i]._time.Substring(0, 5);
                            // gameResult joins the two goal counts for every status; for example 2
                            // and 1 give "2-1".
                            posts.fixtures[i].gameResult = posts.fixtures[i].finalgolosmarcados.ToString() + "-" + posts.fixtures[i].finalgolossofridos.ToString();
                            exam_odd = 0;

                            // Resets every odd cell to black text on the row's background, and
                            // the prediction colour to black, before the branch matching the tip
                            // highlights one of them.
                            posts.fixtures[i].FgOdd1 = "Black";
                            posts.fixtures[i].FgOdd1X = "Black";
                            posts.fixtures[i].FgOdd12 = "Black";
                            posts.fixtures[i].FgOdd2 = "Black";
                            posts.fixtures[i].FgOddX = "Black";
                            posts.fixtures[i].FgOddX2 = "Black";
                            posts.fixtures[i].BgOdd1 = posts.fixtures[i].cBgColor;
                            posts.fixtures[i].BgOdd1X = posts.fixtures[i].cBgColor;
                            posts.fixtures[i].BgOdd12 = posts.fixtures[i].cBgColor;
                            posts.fixtures[i].BgOdd2 = posts.fixtures[i].cBgColor;
                            posts.fixtures[i].BgOddX = posts.fixtures[i].cBgColor;
                            posts.fixtures[i].BgOddX2 = posts.fixtures[i].cBgColor;
                            posts.fixtures[i].FgPrevisao = "Black";

                            // The six prediction pairs below cannot overlap, so at most one branch
                            // runs per row. A pair outside them leaves textresult, textperc and
                            // textodd untouched and every odd cell neutral.
                            if (posts.fixtures[i].prevgolosh == "1" && posts.fixtures[i].prevgolosa == "")
                            {
                                // int.Parse needs the trimmed whole number, so an empty or
                                // non-numeric percentage throws into the outer catch. textodd
                                // wraps the odd in brackets; an Odd1 of 1.85 gives "(1.85)".
                                exam_odd1 = int.Parse(posts.fixtures[i].vitoriascasa);
                                exam_odd = posts.fixtures[i].Odd1;
                                posts.fixtures[i].textresult = "1";
                                posts.fixtures[i].textperc = exam_odd1.ToString();
                                posts.fixtures[i].textodd = "(" + exam_odd.ToString() + ")";
                                posts.fixtures[i].BgOdd1 = "Green";
                                posts.fixtures[i].FgOdd1 = "Black";

                                // Only status 1 is graded, by comparing finalgolosmarcados with
                                // finalgolossofridos. Prediction 1 is green for 2-1 and red for
                                // 1-1 or 0-1.
                                if (posts.fixtures[i].status == 1)
                                {
                                    if (posts.fixtures[i].finalgolosmarcados > posts.fixtures[i].finalgolossofridos)
                                    {
                                        posts.fixtures[i].BgOdd1 = "Green";
                                        posts.fixtures[i].FgOdd1 = "White";
                                        posts.fixtures[i].FgPrevisao = "Green";
                                    }else
                                    {
                                        posts.fixtures[i].BgOdd1 = "Red";
                                        posts.fixtures[i].FgOdd1 = "White";
                                        posts.fixtures[i].FgPrevisao = "Red";
                                    }
                                }

                            }
                            if (posts.fixtures[i].prevgolosh == "1" && posts.fixtures[i].prevgolosa == "X")
                            {
                                posts.fixtures[i].BgOdd1X = "Green";
                                posts.fixtures[i].FgOdd1X = "Black";
                                // The percentage for 1X is the two columns added together; for
                                // example "45" and "30" give 75.
                                exam_odd1 = int.Parse(posts.fixtures[i].vitoriascasa) + int.Parse(posts.fixtures[i].empatescasa);
                                exam_odd = posts.fixtures[i].Odd1x;
                                posts.fixtures[i].textresult = "1X";
                                posts.fixtures[i].textperc = exam_odd1.ToString();
                                posts.fixtures[i].textodd = "(" + exam_odd.ToString() + ")";

                                if (posts.fixtures[i].status == 1)
                                {
                                    // 1X holds when the first count is at least the second: 1-1
                                    // and 2-0 are green, 0-1 is red.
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
                            if (posts.fixtures[i].prevgolosh == "" && posts.fixtures[i].prevgolosa == "2")
                            {
                                posts.fixtures[i].BgOdd2 = "Green";
                                posts.fixtures[i].FgOdd2 = "Black";
                                // Prediction 2 shows derrotascasa as its percentage. It is green
                                // only when the first count is lower, as in 0-2.
                                exam_odd1 = int.Parse(posts.fixtures[i].derrotascasa);
                                exam_odd = posts.fixtures[i].Odd2;
                                posts.fixtures[i].textresult = "2";
                                posts.fixtures[i].textperc = exam_odd1.ToString();
                                posts.fixtures[i].textodd = "(" + exam_odd.ToString() + ")";

                                if (posts.fixtures[i].status == 1)
                                {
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
                            if (posts.fixtures[i].prevgolosh == "X" && posts.fixtures[i].prevgolosa == "2")
                            {
                                posts.fixtures[i].BgOddX2 = "Green";
                                posts.fixtures[i].FgOddX2 = "Black";
                                // X2 adds derrotascasa and empatescasa; for example 25 and 30 give
                                // 55.
                                exam_odd1 = int.Parse(posts.fixtures[i].derrotascasa) + int.Parse(posts.fixtures[i].empatescasa);
                                exam_odd = posts.fixtures[i].Oddx2;
                                posts.fixtures[i].textresult = "X2";
                                posts.fixtures[i].textperc = exam_odd1.ToString();
                                posts.fixtures[i].textodd = "(" + exam_odd.ToString() + ")";

                                if (posts.fixtures[i].status == 1)
                                {
                                    // X2 passes on 0-0 or 1-2 and fails on 2-1.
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
                            if (posts.fixtures[i].prevgolosh == "1" && posts.fixtures[i].prevgolosa == "2")
                            {
                                posts.fixtures[i].BgOdd12 = "Green";
                                posts.fixtures[i].FgOdd12 = "Black";
                                // 12 adds vitoriascasa and derrotascasa; for example 45 and 25
                                // give 70.
                                exam_odd1 = int.Parse(posts.fixtures[i].vitoriascasa) + int.Parse(posts.fixtures[i].derrotascasa);
                                exam_odd = posts.fixtures[i].Odd12;
                                posts.fixtures[i].textresult = "12";
                                posts.fixtures[i].textperc = exam_odd1.ToString();
                                posts.fixtures[i].textodd = "(" + exam_odd.ToString() + ")";

                                if (posts.fixtures[i].status == 1)
                                {
                                    // 12 passes on any result that is not a draw, such as 3-1 or
                                    // 0-2, and fails on 1-1.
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
                            if (posts.fixtures[i].prevgolosh == "X" && posts.fixtures[i].prevgolosa == "")
                            {
                                // Prediction X shows empatescasa alone as its percentage.
                                exam_odd1 = int.Parse(posts.fixtures[i].empatescasa);
                                exam_odd = posts.fixtures[i].Oddx;
                                posts.fixtures[i].textresult = "X";
                                posts.fixtures[i].textperc = exam_odd1.ToString();
                                posts.fixtures[i].textodd = "(" + exam_odd.ToString() + ")";
                                posts.fixtures[i].BgOddX = "Green";
                                posts.fixtures[i].FgOddX = "Black";

                                if (posts.fixtures[i].status == 1)
                                {
                                    // X passes only when the counts are equal, as in 2-2.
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

                            // exam_odd2 is formatted with the "0" custom pattern, a whole number
                            // with no decimals. It keeps the 0 set above, so this yields "0".
                            posts.fixtures[i].gameBet = exam_odd2.ToString("0");
                        }
                    }


                    // Keeps only the rows the loop marked isfavorite 1, in order, and replaces
                    // posts.fixtures with them before binding and caching.
                    if (_IsSelFavorite == "Favorites")
                    {
                        for (var i = 0; i < posts.fixtures.Count(); i++)
                        {
                            if (posts.fixtures[i].isfavorite == 1)
                            {
                                var _tmpcjogos1 = posts.fixtures[i];
                                postsTmp.Add(_tmpcjogos1);
                            }
                        }
                        posts.fixtures = postsTmp;

                    }


                    // Binds the list of the current mode; the other list's source is left as it
                    // was.
                    if (_ModoBet == 0)
                    {
                        ListViewtodaygames.ItemsSource = posts.fixtures;
                    }

                    if (_ModoBet == 1)
                    {
                        ListViewtodaygames2.ItemsSource = posts.fixtures;
                    }


                    // Only fetches write the cache, including a first call forced to fetch because
                    // the file was missing. They save the enriched rows with their colours and
                    // trimmed fields, and the cache path later reads these back.
                    if (_LoadDataFromDb == 1) {
                        string _ListdeFavoritosGuardar = JsonConvert.SerializeObject(posts);
                        File.WriteAllText(fileName, _ListdeFavoritosGuardar);
                    }


                }
            }
            catch (Exception ex)
            {
                // Clears the busy state and shows the full exception text, stack trace included,
                // in an alert. finally then runs and resets the same flags again, along with the
                // lists.
                ActivityIndicator1.IsRunning = false;
                this.IsBusy = false;
                await DisplayAlert("ATENÇÃO", ex.ToString(), "OK");
            }
            finally
            {
                // Runs after success and after the alert, so on both paths the spinner, busy flag
                // and loading panel are reset and one list is made visible.
                ActivityIndicator1.IsRunning = false;
                this.IsBusy = false;
                _Loading.IsVisible = false;
                if (_ModoBet == 0) {
                    ListViewtodaygames.IsVisible = true;
                    ListViewtodaygames2.IsVisible = false;
                }
                else
                {
                    ListViewtodaygames.IsVisible = false;
                    ListViewtodaygames2.IsVisible = true;
                }
            }



        }



        /// <summary>
        /// Returns the saved favourites from MyFavorites.json in the local data folder. A missing
        /// file is created holding one entry with gameid 0, and an empty saved list gets the same
        /// entry in memory only. LoadGames matches each gameid against a fixture's idgame, so this
        /// entry matches a fixture whose idgame is 0.
        /// </summary>
        private List<cEntityFavorites> fLoadMyFavorites()
        {
            string fileName = "MyFavorites.json";
            fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), fileName);

            bool _FileExists = File.Exists(fileName);

            List<cEntityFavorites> _TmpLoadData = new List<cEntityFavorites>();
            try
            {
                if (!_FileExists)
                {
                    var TmpLoadData = new cEntityFavorites();
                    TmpLoadData.gameid = 0;
                    _TmpLoadData.Add(TmpLoadData);

                    string _ListdeFavoritosGuardar = JsonConvert.SerializeObject(_TmpLoadData);
                    File.WriteAllText(fileName, _ListdeFavoritosGuardar);

                }
                else
                {

                    // A read or parse error here goes to the catch below.
                    _TmpLoadData = JsonConvert.DeserializeObject<List<cEntityFavorites>>(File.ReadAllText(fileName));
                    if (_TmpLoadData.Count() == 0)
                    {
                        var TmpLoadData = new cEntityFavorites();
                        TmpLoadData.gameid = 0;
                        _TmpLoadData.Add(TmpLoadData);
                    }

                }
                return _TmpLoadData;
            }
            catch (Exception ex)
            {
                // On an error, the gameid 0 entry is added to the list as it stood at that point,
                // and that list is returned.
                var TmpLoadData = new cEntityFavorites();
                TmpLoadData.gameid = 0;
                _TmpLoadData.Add(TmpLoadData);
            }
            return _TmpLoadData;
        }

        /// <summary>
        /// Opens the statistics page for the tapped fixture. A fixture with idExterno 0 gets a
        /// message in the app language instead: PT and BR share the Portuguese text, EN and ES have
        /// their own, and any other language code shows nothing.
        /// </summary>
        async void ListaApostas_SelectionChanged(System.Object sender, Xamarin.Forms.SelectionChangedEventArgs e)
        {

            if (e.CurrentSelection.Count > 0)
            {
                // The items are the Fixture objects bound by LoadGames; only the first selected
                // one is used.
                Fixture _TmpJogosdia = (Fixture)e.CurrentSelection[0];
  
                if (_TmpJogosdia.idExterno == 0) {

                    if (App._AppLang == "PT" || App._AppLang == "BR") { 
                        await DisplayAlert("ATENÇÃO", "Sem Estatisticas Disponiveis por agora", "OK");
                    }
                    if (App._AppLang == "EN")
                    {
                        await DisplayAlert("ATENTION", "No Statistics Available for now", "OK");
                    }
                    if (App._AppLang == "ES")
                    {
                        await DisplayAlert("ATENCIÓN", "No hay informacion disponible", "OK");
                    }

                }
                else
                {
                    // GameStatistics receives the Fixture object itself, carrying the display
                    // fields that LoadGames filled in.
                    await Navigation.PushAsync(new GameStatistics(_TmpJogosdia));
                    // The tapped list's selection is cleared, so the same row can be tapped again.
                    ((CollectionView)sender).SelectedItem = null;
                }

            }

        }







        /// <summary>
        /// Choosing a date always fetches from the server, and the new answer replaces the cache
        /// for the next local redraw.
        /// </summary>
        void calendario_DateSelected(System.Object sender, Xamarin.Forms.DateChangedEventArgs e)
        {
            LoadGames(1);
        }




        void Menu1_Activated(System.Object sender, System.EventArgs e)
        {

        }


        void ToolbarItem_Clicked(System.Object sender, System.EventArgs e)
        {
            // Flips _ModoBet between 0 and 1. LoadGames(0) then redraws from the cache, so no
            // request is made unless the cache file is missing, and the tip is applied in memory.
            if (_ModoBet == 0)
            {
                _ModoBet = 1;
            }
            else
            {
                _ModoBet = 0;
            }
            LoadGames(0);


        }

    }

}
