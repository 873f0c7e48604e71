/*
 * Fetches football fixture lists, head-to-head records, game odds and daily game lists from a
 * remote web service over HTTP GET, and prepares the rows for display. The JSON is deserialized
 * with Newtonsoft.Json and then changed in place, adding zebra colours, score text, result colours
 * and labels that depend on the app language. Each public method builds its query string, passes
 * it through App.fUrl, awaits the body and returns the changed objects. Each public method catches
 * its own exceptions and returns them as an error row or error field holding the exception text.
 * GetClubGames also reads the shared _GeneralClassification standings, and GetNextGames reads App
 * settings and changes the current thread's culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using SELRIVIA.Models;
using static SELRIVIA.Models.cEntityGames;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace SELRIVIA.Services
{
    /// <summary>
    /// The only state kept between calls is the standings used by GetClubGames. Each method creates
    /// and disposes its own HttpClient, so one call does not share a connection object with
    /// another.
    /// </summary>
    public class cGames
    {
        /// <summary>
        /// GetClubGames searches these standings by team name through fLoadStatTeam. If standings
        /// or its table is null when a row is processed, the lookup throws and the whole call
        /// returns only an error row. An empty table just leaves every row without a position or
        /// crest.
        /// </summary>
        public cClassificacao _GeneralClassification = new cClassificacao();

        /// <summary>
        /// Returns one club's fixtures in a league, each row shaded and, when its team is found in
        /// the standings, given a league position, crest, score text and result colour. _HomeAway
        /// picks the side. With 1 or 4 the away team is looked up and the casa goal fields are
        /// read. Any other value looks up the home team and reads the fora fields.
        /// </summary>
        public async System.Threading.Tasks.Task<List<SELRIVIA.Models.cEntityGames.Fixture>> GetClubGames(int _Clube, string _Liga, int _HomeAway)
        {
            // Stays empty until the loop has finished. An exception in the middle of the loop
            // therefore discards every row already prepared, and the caller gets only the error
            // row.
            List<SELRIVIA.Models.cEntityGames.Fixture> _Return = new List<Models.cEntityGames.Fixture>();

            try
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    // The query always sends day=99. _Liga is appended as given, with no encoding,
                    // so it must already be a valid query value.
                    string apiUrl = "https://webservice1.lanvavel.example/api/Bet/GetGamesByClub?club=" + _Clube.ToString() + "&league=" + _Liga + "&day=99&homeaway=" + _HomeAway.ToString();
                    string GetRespApi = await client.GetStringAsync(App.fUrl(apiUrl));
                    // A JSON body of null gives a null list. The Count() call below then throws,
                    // and the caller gets a single error row.
                    List<SELRIVIA.Models.cEntityGames.Fixture> _HandShake = JsonConvert.DeserializeObject<List<SELRIVIA.Models.cEntityGames.Fixture>>(GetRespApi);

                    int i = 0;

                    for (int r = 0; r < _HandShake.Count(); r++)
                    {
                        // Rows 1, 3, 5 and so on get a grey background with black text. Rows 0, 2,
                        // 4 and so on get a white background with white text. The result colour
                        // set further down replaces that text colour only for rows whose team is
                        // found.
                        if (r % 2 != 0)
                        {
                            _HandShake[r].cBgColor = "#f5f5f5";
                            _HandShake[r].cFrColor = "Black";
                        }
                        else
                        {
                            _HandShake[r].cBgColor = "White";
                            _HandShake[r].cFrColor = "White";
                        }

                        if (_HomeAway == 1 || _HomeAway == 4)
                        {
                            // fLoadStatTeam needs an exact, case-sensitive match with the
                            // standings name. The position prefix is added after the lookup, so
                            // the lookup uses the raw name.
                            Models.Table myStat = fLoadStatTeam(_HandShake[r].awayTeamName);

                            // A team missing from the standings leaves only its own row as
                            // deserialized, with no position, crest or score text; the loop goes
                            // on with the next row.
                            if (myStat == null)
                            {
                                continue;
                            }

                            // For a team in position 3 named Alpha, the text becomes "(3) Alpha".
                            _HandShake[r].awayTeamName = "(" + myStat.position.ToString() + ") " + _HandShake[r].awayTeamName;
                            _HandShake[r].logoaway = myStat.team.crestUrl;

                            // Scores are built as "scored-conceded" text. For example, 2 and 1
                            // give "2-1".
                            _HandShake[r].halftimescore = _HandShake[r].casagolosmarcadoshalf + "-" + _HandShake[r].casagolossofridoshalf;
                            _HandShake[r].fultimescore = _HandShake[r].casagolosmarcados + "-" + _HandShake[r].casagolossofridos;

                            // casagolosmarcados is text and is parsed before it is compared with
                            // the numeric conceded count. A non-numeric or empty value throws
                            // FormatException, and the call ends in a single error row. More
                            // scored than conceded gives green, equal gives orange, fewer gives
                            // red.
                            if ((int.Parse(_HandShake[r].casagolosmarcados)) > _HandShake[r].casagolossofridos)
                            {
                                _HandShake[r].cFrColor = "Green";
                            }
                            else if ((int.Parse(_HandShake[r].casagolosmarcados)) == _HandShake[r].casagolossofridos)
                            {
                                _HandShake[r].cFrColor = "Orange";
                            }
                            else
                            {
                                _HandShake[r].cFrColor = "Red";
                            }
                        }
                        else
                        {
                            Models.Table myStat = fLoadStatTeam(_HandShake[r].homeTeamName);

                            if (myStat == null)
                            {
                                continue;
                            }

                            _HandShake[r].homeTeamName = "(" + myStat.position.ToString() + ") " + _HandShake[r].homeTeamName;
                            // The home team's crest is also stored in logoaway, so both branches
                            // fill the same field.
                            _HandShake[r].logoaway = myStat.team.crestUrl;

                            _HandShake[r].halftimescore = _HandShake[r].foragolosmarcadoshalf + "-" + _HandShake[r].foragolossofridoshalf;
                            _HandShake[r].fultimescore = _HandShake[r].foragolosmarcados + "-" + _HandShake[r].foragolossofridos;

                            // The fora counts are compared directly, with no parsing. The colours
                            // follow the same rule as the other branch, but the losing case is
                            // tested first.
                            if (_HandShake[r].foragolosmarcados < _HandShake[r].foragolossofridos)
                            {
                                _HandShake[r].cFrColor = "Red";
                            }
                            else if (_HandShake[r].foragolosmarcados == _HandShake[r].foragolossofridos)
                            {
                                _HandShake[r].cFrColor = "Orange";
                            }
                            else
                            {
                                _HandShake[r].cFrColor = "Green";
                            }
                        }

                        i = i + 1;
                    }

                    // The list that was deserialized and changed in place is the one returned.
                    _Return = _HandShake;
                }
            }
            catch (Exception e)
            {
                // On any failure the caller gets the empty list plus one fixture with HasError set
                // and the full exception text. Callers learn of errors by checking HasError on the
                // rows, not by catching.
                var _Erro = new SELRIVIA.Models.cEntityGames.Fixture();
                _Erro.HasError = true;
                _Erro.ErrorDescription = e.ToString();
                _Return.Add(_Erro);
            }

            return _Return;
        }

        /// <summary>
        /// Sends the same query as GetClubGames but only applies zebra shading. It does no
        /// standings lookup and no score parsing, so it does not depend on _GeneralClassification.
        /// </summary>
        public async System.Threading.Tasks.Task<List<SELRIVIA.Models.cEntityGames.Fixture>> GetClubGamesOnly(int _Clube, string _Liga, int _HomeAway)
        {
            List<SELRIVIA.Models.cEntityGames.Fixture> _Return = new List<Models.cEntityGames.Fixture>();
            try
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    string apiUrl = "https://webservice1.lanvavel.example/api/Bet/GetGamesByClub?club=" + _Clube.ToString() + "&league=" + _Liga + "&day=99&homeaway=" + _HomeAway.ToString();
                    string GetRespApi = await client.GetStringAsync(App.fUrl(apiUrl));
                    List<SELRIVIA.Models.cEntityGames.Fixture> _HandShake = JsonConvert.DeserializeObject<List<SELRIVIA.Models.cEntityGames.Fixture>>(GetRespApi);

                    int i = 0;

                    // The shading rule is the same as in GetClubGames: odd rows are grey with
                    // black text, even rows white with white text.
                    for (int r = 0; r < _HandShake.Count(); r++)
                    {
                        if (r % 2 != 0)
                        {
                            _HandShake[r].cBgColor = "#f5f5f5";
                            _HandShake[r].cFrColor = "Black";
                        }
                        else
                        {
                            _HandShake[r].cBgColor = "White";
                            _HandShake[r].cFrColor = "White";
                        }

                        i = i + 1;
                    }

                    _Return = _HandShake;
                }
            }
            catch (Exception e)
            {
                // Errors are reported as in GetClubGames, as a single HasError row holding the
                // exception text.
                var _Erro = new SELRIVIA.Models.cEntityGames.Fixture();
                _Erro.HasError = true;
                _Erro.ErrorDescription = e.ToString();
                _Return.Add(_Erro);
            }

            return _Return;
        }

        /// <summary>
        /// Returns the first standings row whose team.name equals the given name exactly, or null
        /// when none matches. It throws when standings or its table is null.
        /// </summary>
        Models.Table fLoadStatTeam(string _TeamName)
        {
            return _GeneralClassification.standings.table.FirstOrDefault(r => r.team.name == _TeamName);
        }

        /// <summary>
        /// Returns past meetings of two clubs. Each row gets a full-time score, a half-time score
        /// in brackets, a shortened date, zebra shading with black text on every row, and a win,
        /// draw or loss colour for each side.
        /// </summary>
        public async System.Threading.Tasks.Task<List<SELRIVIA.Models.cEntityGames.Fixture>> GetClubHeadToHead(int _ClubeHome, int _ClubAway)
        {
            List<SELRIVIA.Models.cEntityGames.Fixture> _Return = new List<Models.cEntityGames.Fixture>();
            try
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    string apiUrl = "https://webservice1.lanvavel.example/api/Bet/GetHeadToHead?clubHome=" + _ClubeHome.ToString() + "&clubAway=" + _ClubAway.ToString();
                    string GetRespApi = await client.GetStringAsync(App.fUrl(apiUrl));
                    List<SELRIVIA.Models.cEntityGames.Fixture> _HandShake = JsonConvert.DeserializeObject<List<SELRIVIA.Models.cEntityGames.Fixture>>(GetRespApi);

                    int i = 0;

                    for (int r = 0; r < _HandShake.Count(); r++)
                    {
                        // For goals 2 and 1 at full time and 1 and 0 at half time, the texts read
                        // "2-1" and "(1-0)".
                        _HandShake[r].fultimescore = _HandShake[r].casagolosmarcados + "-" + _HandShake[r].casagolossofridos;
                        _HandShake[r].halftimescore = "(" + _HandShake[r].casagolosmarcadoshalf + "-" + _HandShake[r].casagolossofridoshalf + ")";

                        // Keeps the seven characters starting at index 3, so a date in the form
                        // dd-MM-yyyy becomes MM-yyyy. A _date shorter than ten characters throws
                        // ArgumentOutOfRangeException, and a null one throws
                        // NullReferenceException. Either one turns the whole result into a single
                        // error row.
                        _HandShake[r]._date = _HandShake[r]._date.Substring(3, 7);

                        if (r % 2 != 0)
                        {
                            _HandShake[r].cBgColor = "#f5f5f5";
                            _HandShake[r].cFrColor = "Black";
                        }
                        else
                        {
                            _HandShake[r].cBgColor = "White";
                            _HandShake[r].cFrColor = "Black";
                        }

                        // Three separate tests on the parsed home goals set corcasa and corfora. A
                        // home win gives Green and Red, a home loss Red and Green, and a draw
                        // Orange for both. Exactly one of the three matches any parsed value.
                        if ((int.Parse(_HandShake[r].casagolosmarcados)) > _HandShake[r].casagolossofridos)
                        {
                            _HandShake[r].corcasa = "Green";
                            _HandShake[r].corfora = "Red";
                        }
                        if ((int.Parse(_HandShake[r].casagolosmarcados)) < _HandShake[r].casagolossofridos)
                        {
                            _HandShake[r].corcasa = "Red";
                            _HandShake[r].corfora = "Green";
                        }
                        if ((int.Parse(_HandShake[r].casagolosmarcados)) == _HandShake[r].casagolossofridos)
                        {
                            _HandShake[r].corcasa = "Orange";
                            _HandShake[r].corfora = "Orange";
                        }
                        i = i + 1;
                    }

                    // An empty response reaches the caller as one "NA" error fixture, so two clubs
                    // that never met still give a list with a first row.
                    if (_HandShake.Count() == 0)
                    {
                        var _Erro = new SELRIVIA.Models.cEntityGames.Fixture();
                        _Erro.HasError = true;
                        _Erro.ErrorDescription = "NA";
                        _HandShake.Add(_Erro);
                    }

                    // The changed list is returned. If no rows came back, it holds the "NA" row
                    // added above.
                    _Return = _HandShake;
                }
            }
            catch (Exception e)
            {
                var _Erro = new SELRIVIA.Models.cEntityGames.Fixture();
                _Erro.HasError = true;
                _Erro.ErrorDescription = e.ToString();
                _Return.Add(_Erro);
            }

            return _Return;
        }

        /// <summary>
        /// Fetches the odds for one game and always returns an object. erro is set to "S" when the
        /// body deserializes to null or when the call throws.
        /// </summary>
        public async System.Threading.Tasks.Task<cEntityGameOdds> GetGameOdds(double _IdGame)
        {
            cEntityGameOdds _Return = new cEntityGameOdds();
            try
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    // _IdGame.ToString() follows the current culture. A whole number such as 12345
                    // prints as "12345", but a fractional value would use that culture's decimal
                    // separator. GetNextGames switches the thread's culture to pt-BR.
                    string apiUrl = "https://webservice1.lanvavel.example/api/Content/GetGameOdds?_GameId=" + _IdGame.ToString() + "&_Credentials=YOUR_API_CREDENTIALS";
                    string GetRespApi = await client.GetStringAsync(App.fUrl(apiUrl));

                    cEntityGameOdds _Handshake = JsonConvert.DeserializeObject<cEntityGameOdds>(GetRespApi);
                    // A JSON null body makes DeserializeObject return null. That case is reported
                    // with the fixed text "Erro" rather than an exception.
                    if (_Handshake == null)
                    {
                        _Return.erro = "S";
                        _Return.errodesc = "Erro";
                        return _Return;
                    }

                    // On success the server's object is returned as it came, with whatever erro
                    // value it carried.
                    _Return = _Handshake;
                }
            }
            catch (Exception e)
            {

                // The error fields are set on the fresh object created at the start, so no part of
                // the response is returned alongside them.
                _Return.erro = "S";
                _Return.errodesc = e.ToString();
            }

            return _Return;
        }


        #region Mundo

        /// <summary>
        /// Fetches the games for one date and league, filtered by the given parameters, and splits
        /// each game's team text into home and away names. Each _I and _F argument goes out as its
        /// own query parameter. The caller always receives at least one row, because null results,
        /// empty results and exceptions each produce a HasError row.
        /// </summary>
        public async System.Threading.Tasks.Task<List<cListaJogos>> GetWorldGames(string _DataJogo,
                string _Filtro1_I, string _Filtro1_F, string _Filtro2_I, string _Filtro2_F,
                string _Filtro1X_I, string _Filtro1X_F, string _Filtro2X_I, string _Filtro2X_F,
                string _Filtro12_I, string _Filtro12_F, string _FiltroMore05_I, string _FiltroMore05_F,
                string _FiltroMore15_I, string _FiltroMore15_F, string _FiltroMore25_I, string _FiltroMore25_F,
                string _FiltroLess05_I, string _FiltroLess05_F, string _FiltroLess15_I, string _FiltroLess15_F,
                string _FiltroLess25_I,  string _FiltroLess25_F, int _LeagueIdSel)
        {
            List<cListaJogos> _Return = new List<cListaJogos>();
            try
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    // The More filters are sent as Filtro05, Filtro15 and Filtro25, and the Less
                    // filters as Filtro05L, Filtro15L and Filtro25L. Every value, including
                    // _DataJogo, is appended as given, with no encoding.
                    string apiUrl = "https://webservice1.lanvavel.example/api/Bet/fJogosMundoDia?_DataJogo=" + _DataJogo
                                                                                                        + "&_Credencials=YOUR_API_CREDENTIALS"
                                                                                                        + "&Filtro1_I=" + _Filtro1_I + "&Filtro1_F=" + _Filtro1_F + "&Filtro2_I=" + _Filtro2_I + "&Filtro2_F=" + _Filtro2_F
                                                                                                        + "&Filtro1X_I=" + _Filtro1X_I + "&Filtro1X_F=" + _Filtro1X_F + "&Filtro2X_I=" + _Filtro2X_I + "&Filtro2X_F=" + _Filtro2X_F
                                                                                                        + "&Filtro12_I=" + _Filtro12_I + "&Filtro12_F=" + _Filtro12_F
                                                                                                        + "&Filtro05_I=" + _FiltroMore05_I + "&Filtro05_F=" + _FiltroMore05_F
                                                                                                        + "&Filtro15_I=" + _FiltroMore15_I + "&Filtro15_F=" + _FiltroMore15_F
                                                                                                        + "&Filtro25_I=" + _FiltroMore25_I + "&Filtro25_F=" + _FiltroMore25_F
                                                                                                        + "&Filtro05L_I=" + _FiltroLess05_I + "&Filtro05L_F=" + _FiltroLess05_F
                                                                                                        + "&Filtro15L_I=" + _FiltroLess15_I + "&Filtro15L_F=" + _FiltroLess15_F
                                                                                                        + "&Filtro25L_I=" + _FiltroLess25_I + "&Filtro25L_F=" + _FiltroLess25_F
                                                                                                        + "&LeagueId=" + _LeagueIdSel.ToString();
                    ;
                    string GetRespApi = await client.GetStringAsync(App.fUrl(apiUrl));

                    // NullValueHandling.Ignore skips JSON nulls, so those properties keep their
                    // default values instead of being set to null.
                    _Return = JsonConvert.DeserializeObject<List<cListaJogos>>(GetRespApi, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

                    // A null body and an empty list are both returned as a list holding one
                    // HasError row with the same fixed text.
                    if (_Return == null)
                    {
                        _Return = new List<cListaJogos>();
                        var _Erro = new cListaJogos();
                        _Erro.HasError = true;
                        _Erro.HasErrorDesc = "A Error as Occured";
                        _Return.Add(_Erro);
                        return _Return;
                    }

                    if (_Return.Count() == 0)
                    {
                        var _Erro = new cListaJogos();
                        _Erro.HasError = true;
                        _Erro.HasErrorDesc = "A Error as Occured";
                        _Return.Add(_Erro);
                        return _Return;
                    }

                    try
                    {
                        for (int i = 0; i < _Return.Count(); i++)
                        {
                            // The text is split on every hyphen and only the first two parts are
                            // kept. "Alpha - Beta" gives "Alpha " and " Beta", spaces included.
                            // "Alpha-Beta-Gamma" gives "Alpha" and "Beta".
                            if (_Return[i].cJogoEqipas.Contains("-"))
                            {
                                string[] v_Teams = _Return[i].cJogoEqipas.Split('-');
                                _Return[i].nome_casa = v_Teams[0];
                                _Return[i].nome_fora = v_Teams[1];
                                _Return[i].HasError = false;

                                // Unless status_alfa is "no", its text replaces game_hour.
                                if (_Return[i].status_alfa != "no")
                                {
                                    _Return[i].game_hour = _Return[i].status_alfa;
                                }
                            }
                            else
                            {
                                // Rows without a hyphen stay in the list, marked as errors and
                                // given NOTFOUND names.
                                _Return[i].nome_casa = "NOTFOUND";
                                _Return[i].nome_fora = "NOTFOUND";
                                _Return[i].HasError = true;
                            }                                
                        }
                    }
                    catch (Exception)
                    {
                        // A failure inside the loop, such as a null cJogoEqipas, keeps the rows
                        // already processed and appends one error row. The rows after the failing
                        // one are left unprocessed.
                        var _Erro = new cListaJogos();
                        _Erro.HasError = true;
                        _Erro.HasErrorDesc = "A Error as Occured";
                        _Return.Add(_Erro);
                    }
                }                        
            }
            catch (Exception e)
            {
                // A network or JSON failure lands here before _Return is replaced. The caller then
                // gets only this row, holding the exception text.
                var _Erro = new cListaJogos();
                _Erro.HasError = true;
                _Erro.HasErrorDesc = e.ToString();
                _Return.Add(_Erro);
            }

            return _Return;
        }



        #endregion

        /// <summary>
        /// Loads today's games for the selected league and localizes each one by App._AppLang. Each
        /// fixture gets a date with its weekday, button texts, a predicted-result text, a video
        /// icon, a status label, a round text and zebra colours.
        /// </summary>
        public async System.Threading.Tasks.Task<cjogosdia> GetNextGames()
        {

            // Changes the current thread's culture to pt-BR, which DateTime.Parse below relies on
            // to read dates day first. The change is not undone when the method ends.
            var culture = new CultureInfo("pt-BR");
            Thread.CurrentThread.CurrentCulture = culture;

            cjogosdia _Return = new cjogosdia();
            // Today's local date in dd-MM-yyyy form, sent together with the league from
            // App._AppLiga and the UTC offset from App._utctime.
            string _GameDate = DateTime.Now.ToString("dd-MM-yyyy");

            string _cLigaID = App._AppLiga;

            int _Utc = App._utctime;

            // PT, BR, EN and ES get a round label. For any other language _Jornada stays null,
            // and the round text then begins with a space.
            string _Jornada = null;
            if (App._AppLang == "PT") { _Jornada = "Jornada "; }
            if (App._AppLang == "BR") { _Jornada = "Rodada "; }
            if (App._AppLang == "EN") { _Jornada = "Round "; }
            if (App._AppLang == "ES") { _Jornada = "Jornada "; }

            try
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    string apiUrl = "https://webservice1.lanvavel.example/api/Content/GetMyNextGamesByDate?_GameDate=" + _GameDate + "&LeagueId=" + _cLigaID + "&_Utc=" + _Utc.ToString();
                    string GetRespApi = await client.GetStringAsync(App.fUrl(apiUrl));

                    cjogosdia _HandShake = JsonConvert.DeserializeObject<cjogosdia>(GetRespApi);

                    // i counts every fixture, so the shading below follows the same odd and even
                    // pattern as the index r.
                    int i = 0;
                    string _DiaSemana = null;
                    DateTime _DataAfet = DateTime.Today;

                    for (var r = 0; r < _HandShake.fixtures.Count(); r++)
                    {
                        // Both score texts start as "-". They are replaced below only when status
                        // is not 2.
                        _HandShake.fixtures[r].finalgolosmarcadosalfa = "-";
                        _HandShake.fixtures[r].finalgolossofridosalfa = "-";

                        _DataAfet = DateTime.Parse(_HandShake.fixtures[r]._date);

                        // DayOfWeek.ToString gives English names. EN keeps them unchanged, while
                        // PT, BR and ES map them to their own names below. Any other language also
                        // keeps the English name.
                        _DiaSemana = _DataAfet.DayOfWeek.ToString();

                        if (App._AppLang == "PT" || App._AppLang == "BR")
                        {
                            switch (_DiaSemana)
                            {
                                case "Monday":
                                    {
                                        _DiaSemana = "Seg.";
                                        break;
                                    }
                                case "Tuesday":
                                    {
                                        _DiaSemana = "Ter.";
                                        break;
                                    }
                                case "Wednesday":
                                    {
                                        _DiaSemana = "Qua.";
                                        break;
                                    }
                                case "Thursday":
                                    {
                                        _DiaSemana = "Qui.";
                                        break;
                                    }
                                case "Friday":
                                    {
                                        _DiaSemana = "Sex.";
                                        break;
                                    }
                                case "Saturday":
                                    {
                                        _DiaSemana = "Sab.";
                                        break;
                                    }
                                case "Sunday":
                                    {
                                        _DiaSemana = "Dom.";
                                        break;
                                    }
                                default:
                                    {
                                        _DiaSemana = "???";
                                        break;
                                    }
                            }
                        }

                        if (App._AppLang == "ES")
                        {
                            switch (_DiaSemana)
                            {
                                case "Monday":
                                    {
                                        _DiaSemana = "Lunes";
                                        break;
                                    }
                                case "Tuesday":
                                    {
                                        _DiaSemana = "Martes";
                                        break;
                                    }
                                case "Wednesday":
                                    {
                                        _DiaSemana = "Miércoles.";
                                        break;
                                    }
                                case "Thursday":
                                    {
                                        _DiaSemana = "Jueves.";
                                        break;
                                    }
                                case "Friday":
                                    {
                                        _DiaSemana = "Viernes.";
                                        break;
                                    }
                                case "Saturday":
                                    {
                                        _DiaSemana = "Sabado";
                                        break;
                                    }
                                case "Sunday":
                                    {
                                        _DiaSemana = "Domingo";
                                        break;
                                    }
                                default:
                                    {
                                        _DiaSemana = "???";
                                        break;
                                    }
                            }
                        }

                        // PT, BR and ES show the date as dd-MM-yyyy followed by the weekday, and
                        // EN as yyyy-MM-dd. Any other language keeps the server's _date and leaves
                        // both button texts unset.
                        if (App._AppLang == "PT" || App._AppLang == "BR")
                        {
                            _HandShake.fixtures[r]._date = _DataAfet.ToString("dd-MM-yyyy") + " " + _DiaSemana;
                            _HandShake.fixtures[r].TextoBtn1 = "FICHA DE JOGO";
                            _HandShake.fixtures[r].TextoBtn2 = "ESTATISTICAS E ODDS";
                        }
                        else if (App._AppLang == "EN")
                        {
                            _HandShake.fixtures[r]._date = _DataAfet.ToString("yyyy-MM-dd") + " " + _DiaSemana;
                            _HandShake.fixtures[r].TextoBtn1 = "GAME SUMMARY";
                            _HandShake.fixtures[r].TextoBtn2 = "ODDS & STATS";
                        }
                        else if (App._AppLang == "ES")
                        {
                            _HandShake.fixtures[r]._date = _DataAfet.ToString("dd-MM-yyyy") + " " + _DiaSemana;
                            _HandShake.fixtures[r].TextoBtn1 = "RESUMEN";
                            _HandShake.fixtures[r].TextoBtn2 = "ESTADISTICAS E CUOTAS";
                        }

                        // The percentage shows its whole part. For example, "1"+"0"+" - "+"65.4"
                        // gives "10 - 65%", and "100.00" gives "100%".
                        _HandShake.fixtures[r].textresult = _HandShake.fixtures[r].prevgolosh + _HandShake.fixtures[r].prevgolosa + " - " + _HandShake.fixtures[r].games_percentprev.Split('.')[0] + "%";

                        // When both predicted goals are "0", the text is replaced with "Sem
                        // calculo" in every language.
                        if (_HandShake.fixtures[r].prevgolosh == "0" && _HandShake.fixtures[r].prevgolosa == "0")
                        {
                            _HandShake.fixtures[r].textresult = "Sem calculo";
                        }



                        // A null or empty Linkvideo gives no icon. Any other value shows the video
                        // image.
                        if (_HandShake.fixtures[r].Linkvideo == "" || _HandShake.fixtures[r].Linkvideo == null)
                        {
                            _HandShake.fixtures[r].Linkfotovideo = "";
                        }
                        else
                        {
                            _HandShake.fixtures[r].Linkfotovideo = "imagem_youtube.png";
                        }
                        
                        _HandShake.fixtures[r].gameBet = "";
                        // Status 2 keeps the "-" placeholders and an empty label. Status 1 shows
                        // the final score with a finished label coloured #414a84. Any other status
                        // shows the score with a red live label. Languages other than PT, BR, EN
                        // and ES get the score but no label.
                        if (_HandShake.fixtures[r].status != 2)
                        {
                            _HandShake.fixtures[r].finalgolosmarcadosalfa = _HandShake.fixtures[r].finalgolosmarcados.ToString();
                            _HandShake.fixtures[r].finalgolossofridosalfa = _HandShake.fixtures[r].finalgolossofridos.ToString();

                            if (_HandShake.fixtures[r].status == 1)
                            {
                                if (App._AppLang == "PT" || App._AppLang == "BR")
                                {
                                    _HandShake.fixtures[r].gameBet = "Terminado";
                                    _HandShake.fixtures[r].cFr1Color = "#414a84";
                                }

                                if (App._AppLang == "EN")
                                {
                                    _HandShake.fixtures[r].gameBet = "Finished";
                                    _HandShake.fixtures[r].cFr1Color = "#414a84";

                                }

                                if (App._AppLang == "ES")
                                {
                                    _HandShake.fixtures[r].gameBet = "Finalizado";
                                    _HandShake.fixtures[r].cFr1Color = "#414a84";

                                }

                            }
                            else
                            {
                                if (App._AppLang == "PT" || App._AppLang == "BR")
                                {
                                    _HandShake.fixtures[r].gameBet = "AO VIVO";
                                    _HandShake.fixtures[r].cFr1Color = "Red";
                                }
                                if (App._AppLang == "EN")
                                {
                                    _HandShake.fixtures[r].gameBet = "LIVE";
                                    _HandShake.fixtures[r].cFr1Color = "Red";
                                }
                                if (App._AppLang == "ES")
                                {
                                    _HandShake.fixtures[r].gameBet = "EN DIRECTO";
                                    _HandShake.fixtures[r].cFr1Color = "Red";
                                }

                            }
                        }

                        // For EN and matchday 5 this gives "Round  5" with two spaces: the one
                        // inside "Round " and the one added here.
                        _HandShake.fixtures[r].resultado = _Jornada + " " + _HandShake.fixtures[r].matchday.ToString();

                        // The same zebra pattern as the other methods: odd rows are grey with
                        // black text, even rows white with white text.
                        if (i % 2 != 0)
                        {
                            _HandShake.fixtures[r].cBgColor = "#f5f5f5";
                            _HandShake.fixtures[r].cFrColor = "Black";
                        }
                        else
                        {
                            _HandShake.fixtures[r].cBgColor = "White";
                            _HandShake.fixtures[r].cFrColor = "White";
                        }
                        
                        i = i + 1;
                    }

                    // The deserialized object is returned with its fixtures changed in place. A
                    // null body or a null fixtures list throws in the loop and ends in the catch
                    // below.
                    _Return = _HandShake;
                }
            }
            catch (Exception e)
            {
                // On failure, the error row is added to the fixtures of the empty result object
                // created at the start, not to any partly filled response; its list is created
                // here, as a new cjogosdia has none.
                var _Erro = new SELRIVIA.Models.cEntityGames.Fixture();
                _Erro.homeTeamName = "Erro";
                _Erro.ErrorDescription = e.ToString();
                _Return.fixtures = new List<SELRIVIA.Models.cEntityGames.Fixture>();
                _Return.fixtures.Add(_Erro);
            }

            return _Return;
        }
    }
}
