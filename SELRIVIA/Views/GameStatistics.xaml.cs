/*
 * Shows one game's details and statistics. The constructor copies the chosen fixture's teams,
 * logos, score, date, status and prediction into the header labels, sets the list templates, and
 * then starts RequestGamesStat. That method downloads a stats record for the game id and builds
 * five three-bar charts (home, draw, away) from its Analise fields and the home win, draw and loss
 * counts. In its finally block it starts the classification, per-team game lists and head-to-head
 * loaders with the league and team ids. Because RequestGamesStat is async void, the constructor
 * returns at its first await, before any chart is built.
 */
using SELRIVIA.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Microcharts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp;

namespace SELRIVIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GameStatistics : ContentPage
    {
        /// <summary>
        /// Game id, sent as the query value of the stats request.
        /// </summary>
        int _IdGame;
        long _IdExterno;
        /// <summary>
        /// League code taken from the game, or from App._AppLiga when the game carries none; it is
        /// passed to every loader.
        /// </summary>
        string _Ligacode;
        bool _LoadAllGames;
        cEntityGameOdds _LocalOdds = new cEntityGameOdds();
        cClassificacao _GeneralClassification;

        /// <summary>
        /// Opened from Next games and Predictions with the game the user chose: its ids and league
        /// feed every loader of the page.
        /// </summary>
        public GameStatistics(cEntityGames.Fixture _Jogo)
        {
            InitializeComponent();

            _IdGame = _Jogo.idgame;
            _IdExterno = _Jogo.idExterno;
            _HomeTeamId = _Jogo.idcasa;
            _AwayTeamId = _Jogo.idfora;
            _Ligacode = _Jogo.liga ?? App._AppLiga;

            // The two team lists get different row templates, and the head-to-head list uses the
            // HeadToHeadTemplate instance directly rather than a new DataTemplate.
            ListaJogosCasa.ItemTemplate = new DataTemplate(new HomeGamesTemplate().LoadDataTemplate);
            ListaJogosfora.ItemTemplate = new DataTemplate(new MatchRowTemplate().LoadDataTemplate);
            ListViewTeamHeadToHead.ItemTemplate = HeadToHeadTemplate;

            // Next games fills the score and status as ...alfa and gameBet, Predictions as
            // ...Alfa and gameStatus.
            _HomeTeam.Text = _Jogo.homeTeamName;
            _AwayTeam.Text = _Jogo.awayTeamName;
            _HomeLogo.Source = _Jogo.logohome;
            _AwayLogo.Source = _Jogo.logoaway;
            // Each ?? picks the first non-null of the two source fields, so a game from either
            // screen fills the label; if both are null the label stays empty.
            _HomeGoals.Text = _Jogo.finalgolosmarcadosalfa ?? _Jogo.casagolosmarcadosAlfa;
            _AwayGoals.Text = _Jogo.finalgolossofridosalfa ?? _Jogo.casagolossofridosAlfa;
            // A null _date or _time is treated as empty by string concatenation, so this line does
            // not throw on missing parts.
            _DateTime.Text = _Jogo._date + " " + _Jogo._time;
            _GameStatus.Text = _Jogo.gameStatus ?? _Jogo.gameBet;
            _Previsao.Text = _Jogo.previsao;
            _OddPrevisao.Text = _Jogo.textodd;
            _HometeamGames.Text = _Jogo.homeTeamName;
            _AwayteamGames.Text = _Jogo.awayTeamName;

            // Called without await: the async void method runs until its first await and then
            // returns control here, and its exceptions are handled by its own catch.
            RequestGamesStat(_IdGame, _Ligacode, _HomeTeamId, _AwayTeamId);
        }

        /// <summary>
        /// The parameters shadow the fields of the same names; _Liga and the two team ids are only
        /// passed on to the loaders in finally.
        /// </summary>
        private async void RequestGamesStat(int _IdGame, string _Liga, int _HomeTeam, int _AwayTeam)
        {
            // One list per chart, and each list gets exactly three entries in home, draw, away
            // order.
            var entries = new List<Microcharts.ChartEntry>();
            var entries2 = new List<Microcharts.ChartEntry>();
            var entries3 = new List<Microcharts.ChartEntry>();
            var entries4 = new List<Microcharts.ChartEntry>();
            var entries5 = new List<Microcharts.ChartEntry>();
            try
            {
                // The busy flag and spinner are set before the request and cleared in finally,
                // whatever the outcome.
                IsBusy = true;
                _Loading.IsVisible = true;
                ActivityIndicator1.IsRunning = true;
                // The HttpClient is disposed when this block ends, including on the early return
                // and on exceptions.
                using (var client = new HttpClient())
                {
                    string _Url = "https://webservice1.statsgame.example/api/Report/GetStatsGame?_IdGame=" + _IdGame;
                    // GetStringAsync throws on a non-success status, which lands in the catch and
                    // skips all charts.
                    var content = await client.GetStringAsync(App.fUrl(_Url));
                    // NullValueHandling.Ignore leaves properties at their defaults when the JSON
                    // holds null, so string fields such as vitoriascasa can stay null and fail at
                    // the Split calls below.
                    var result = JsonConvert.DeserializeObject<SELRIVIA.Models.cEntityGames.Fixture>(content,

                        new JsonSerializerSettings
                        {
                            NullValueHandling = NullValueHandling.Ignore
                        });

                    //Grafico 1
                    if (result == null)
                    {
                        // The result is null when the body deserializes to nothing, for example
                        // the JSON literal null. The return still runs finally, so the lists load
                        // without charts.
                        await DisplayAlert("No Data do Display, Please try later", "", "OK");
                        return;
                    }

                    // The value is cast to float for the bar height, while ValueLabel uses the
                    // value's own ToString, so the shown text keeps its source precision and
                    // formatting.
                    var barEntry1 = new Microcharts.ChartEntry((float)result.Analise1V)
                    {
                        Label = "Casa",
                        ValueLabel = result.Analise1V.ToString()
                    };

                    // Labels default to the literals above. Only "EN" and "ES" replace them, and
                    // any other language value keeps the defaults; the same pattern repeats for
                    // every bar below.
                    if (App._AppLang == "EN") { barEntry1.Label = "Home"; }
                    if (App._AppLang == "ES") { barEntry1.Label = "En Casa"; }

                    // Chart 1 colours its bars by rank, not by outcome. The three values are
                    // tagged V, E and D so that each can be found again after sorting.
                    List<cEntityGames.cOrdenaGrafico> _ListOrdenados = new List<cEntityGames.cOrdenaGrafico>();
                    cEntityGames.cOrdenaGrafico _Org1 = new cEntityGames.cOrdenaGrafico();
                    _Org1._Valor = result.Analise1V; _Org1._Tipo = "V";
                    _ListOrdenados.Add(_Org1);
                    cEntityGames.cOrdenaGrafico _Org2 = new cEntityGames.cOrdenaGrafico();
                    _Org2._Valor = result.Analise1E; _Org2._Tipo = "E";
                    _ListOrdenados.Add(_Org2);
                    cEntityGames.cOrdenaGrafico _Org3 = new cEntityGames.cOrdenaGrafico();
                    _Org3._Valor = result.Analise1D; _Org3._Tipo = "D";
                    _ListOrdenados.Add(_Org3);

                    // OrderBy sorts ascending and is stable, so equal values keep V, E, D order.
                    // Example: V=50, E=20, D=30 sorts to E, D, V, which gives E "#FF8A33", D
                    // "#00CED1" and V "#33FF83". The indexes 0 to 2 rely on the list holding
                    // exactly three items.
                    List<cEntityGames.cOrdenaGrafico> _ListOrdenadosAux = _ListOrdenados.OrderBy(o => o._Valor).ToList();
                    _ListOrdenadosAux[0]._ColorHome = "#FF8A33";
                    _ListOrdenadosAux[1]._ColorHome = "#00CED1";
                    _ListOrdenadosAux[2]._ColorHome = "#33FF83";

                    // Each tag was added once, so First always finds it. The colour written
                    // through the sorted list is read back here because both lists hold the same
                    // class instances.
                    cEntityGames.cOrdenaGrafico _rg1 = _ListOrdenadosAux.Where(i => i._Tipo == "V").First();
                    barEntry1.Color = SkiaSharp.SKColor.Parse(_rg1._ColorHome);
                    entries.Add(barEntry1);

                    var barEntry2 = new Microcharts.ChartEntry((float)result.Analise1E)
                    {
                        Label = "Empate",
                        ValueLabel = result.Analise1E.ToString()
                    };
                    if (App._AppLang == "EN") { barEntry2.Label = "Draw"; }
                    if (App._AppLang == "ES") { barEntry2.Label = "Empatados"; }

                    cEntityGames.cOrdenaGrafico _rg2 = _ListOrdenadosAux.Where(i => i._Tipo == "E").First();
                    barEntry2.Color = SkiaSharp.SKColor.Parse(_rg2._ColorHome);
                    entries.Add(barEntry2);

                    var barEntry3 = new Microcharts.ChartEntry((float)result.Analise1D)
                    {
                        Label = "Fora",
                        ValueLabel = result.Analise1D.ToString()
                    };
                    if (App._AppLang == "EN") { barEntry3.Label = "Away"; }
                    if (App._AppLang == "ES") { barEntry3.Label = "Fuera"; }

                    cEntityGames.cOrdenaGrafico _rg3 = _ListOrdenadosAux.Where(i => i._Tipo == "D").First();
                    barEntry3.Color = SkiaSharp.SKColor.Parse(_rg3._ColorHome);
                    entries.Add(barEntry3);


                    // All five charts share these settings: vertical labels, margin 15 and label
                    // size 30.
                    Chart1.Chart = new BarChart()
                    {
                        Entries = entries,
                        Margin = 15,
                        LabelTextSize = 30,
                        LabelOrientation = Orientation.Vertical
                    };

                    //Grafico 2 Equilibrio Casa Fora
                    var barEntry2_1 = new Microcharts.ChartEntry((float)result.Analise2V)
                    {
                        Label = "Casa",
                        ValueLabel = result.Analise2V.ToString(),
                        Color = SkiaSharp.SKColor.Parse("#00CED1")
                    };
                    // Charts 2 to 5 use fixed colours per bar position: home "#00CED1", draw
                    // "#33FF83" and the third bar "#FF8A33", unlike the ranked colours of chart 1.
                    if (App._AppLang == "EN") { barEntry2_1.Label = "Home"; }
                    if (App._AppLang == "ES") { barEntry2_1.Label = "En Casa"; }

                    entries2.Add(barEntry2_1);

                    var barEntry2_2 = new Microcharts.ChartEntry((float)result.Analise2E)
                    {
                        Label = "Empate",
                        ValueLabel = result.Analise2E.ToString(),
                        Color = SkiaSharp.SKColor.Parse("#33FF83")
                    };
                    if (App._AppLang == "EN") { barEntry2_2.Label = "Draw"; }
                    if (App._AppLang == "ES") { barEntry2_2.Label = "Empatados"; }

                    entries2.Add(barEntry2_2);

                    var barEntry2_3 = new Microcharts.ChartEntry((float)result.Analise2D)
                    {
                        Label = "Fora",
                        ValueLabel = result.Analise2D.ToString(),
                        Color = SkiaSharp.SKColor.Parse("#FF8A33")
                    };
                    if (App._AppLang == "EN") { barEntry2_3.Label = "Away"; }
                    if (App._AppLang == "ES") { barEntry2_3.Label = "Fuera"; }

                    entries2.Add(barEntry2_3);

                    Chart2.Chart = new BarChart()
                    {
                        Entries = entries2,
                        Margin = 15,
                        LabelTextSize = 30,
                        LabelOrientation = Orientation.Vertical
                    };

                    //Grafico 3 Jogos com Ambas a Marcar
                    var barEntry3_1 = new Microcharts.ChartEntry((float)result.Analise3V)
                    {
                        Label = "Casa",
                        ValueLabel = result.Analise3V.ToString(),
                        Color = SkiaSharp.SKColor.Parse("#00CED1")
                    };
                    if (App._AppLang == "EN") { barEntry3_1.Label = "Home"; }
                    if (App._AppLang == "ES") { barEntry3_1.Label = "En Casa"; }

                    entries3.Add(barEntry3_1);

                    var barEntry3_2 = new Microcharts.ChartEntry((float)result.Analise3E)
                    {
                        Label = "Empate",
                        ValueLabel = result.Analise3E.ToString(),
                        Color = SkiaSharp.SKColor.Parse("#33FF83")
                    };
                    if (App._AppLang == "EN") { barEntry3_2.Label = "Draw"; }
                    if (App._AppLang == "ES") { barEntry3_2.Label = "Empatados"; }

                    entries3.Add(barEntry3_2);

                    var barEntry3_3 = new Microcharts.ChartEntry((float)result.Analise3D)
                    {
                        Label = "Fora",
                        ValueLabel = result.Analise3D.ToString(),
                        Color = SkiaSharp.SKColor.Parse("#FF8A33")
                    };
                    if (App._AppLang == "EN") { barEntry3_3.Label = "Away"; }
                    if (App._AppLang == "ES") { barEntry3_3.Label = "Fuera"; }

                    entries3.Add(barEntry3_3);

                    // Same three-bar layout as chart 2, fed by the Analise3 values.
                    Chart3.Chart = new BarChart()
                    {
                        Entries = entries3,
                        Margin = 15,
                        LabelTextSize = 30,
                        LabelOrientation = Orientation.Vertical
                    };

                    //Grafico 4 Jogos em que o Nr de Golos > 2.5 Golos
                    var barEntry4_1 = new Microcharts.ChartEntry((float)result.Analise4V)
                    {
                        Label = "Casa",
                        ValueLabel = result.Analise4V.ToString(),
                        Color = SkiaSharp.SKColor.Parse("#00CED1")
                    };
                    if (App._AppLang == "EN") { barEntry4_1.Label = "Home"; }
                    if (App._AppLang == "ES") { barEntry4_1.Label = "En Casa"; }

                    entries4.Add(barEntry4_1);

                    var barEntry4_2 = new Microcharts.ChartEntry((float)result.Analise4E)
                    {
                        Label = "Empate",
                        ValueLabel = result.Analise4E.ToString(),
                        Color = SkiaSharp.SKColor.Parse("#33FF83")
                    };
                    if (App._AppLang == "EN") { barEntry4_2.Label = "Draw"; }
                    if (App._AppLang == "ES") { barEntry4_2.Label = "Empatados"; }

                    entries4.Add(barEntry4_2);

                    var barEntry4_3 = new Microcharts.ChartEntry((float)result.Analise4D)
                    {
                        Label = "Fora",
                        ValueLabel = result.Analise4D.ToString(),
                        Color = SkiaSharp.SKColor.Parse("#FF8A33")
                    };
                    if (App._AppLang == "EN") { barEntry4_3.Label = "Away"; }
                    if (App._AppLang == "ES") { barEntry4_3.Label = "Fuera"; }

                    entries4.Add(barEntry4_3);

                    // Same layout again, fed by the Analise4 values.
                    Chart4.Chart = new BarChart()
                    {
                        Entries = entries4,
                        Margin = 15,
                        LabelTextSize = 30,
                        LabelOrientation = Orientation.Vertical
                    };


                    //Grafico 5 Vitorias/Empates/Derrotas Casa
                    result.vitoriascasa = result.vitoriascasa.Split('.')[0];
                    // Keeps the whole part so Int32.Parse accepts the text. Example: "4.00" and
                    // "4.50" become "4".
                    result.empatescasa = result.empatescasa.Split('.')[0];
                    result.derrotascasa = result.derrotascasa.Split('.')[0];
                    // Int32.Parse throws FormatException on text that is not a whole number, such
                    // as an empty part before the dot or a group separator, and OverflowException
                    // beyond the int range. Either exception reaches the catch, so charts 1 to 4
                    // stay drawn and chart 5 is not.
                    int _vitoriascasa = Int32.Parse(result.vitoriascasa);
                    int _empatescasa = Int32.Parse(result.empatescasa);
                    int _derrotascasa = Int32.Parse(result.derrotascasa);

                    // The int converts implicitly to the float the entry expects, and ValueLabel
                    // shows the whole-number text kept above.
                    var barEntry5_1 = new Microcharts.ChartEntry(_vitoriascasa)
                    {
                        Label = "Casa",
                        ValueLabel = result.vitoriascasa,
                        Color = SkiaSharp.SKColor.Parse("#00CED1")
                    };

                    if (App._AppLang == "EN") { barEntry5_1.Label = "Home"; }
                    if (App._AppLang == "ES") { barEntry5_1.Label = "En Casa"; }

                    entries5.Add(barEntry5_1);

                    var barEntry5_2 = new Microcharts.ChartEntry(_empatescasa)
                    {
                        Label = "Empate",
                        ValueLabel = result.empatescasa,
                        Color = SkiaSharp.SKColor.Parse("#33FF83")
                    };

                    if (App._AppLang == "EN") { barEntry5_2.Label = "Draw"; }
                    if (App._AppLang == "ES") { barEntry5_2.Label = "Empatados"; }

                    entries5.Add(barEntry5_2);

                    // The third bar holds derrotascasa under the away label and takes the same
                    // colour as the away bars of the earlier charts.
                    var barEntry5_3 = new Microcharts.ChartEntry(_derrotascasa)
                    {
                        Label = "Fora",
                        ValueLabel = result.derrotascasa,
                        Color = SkiaSharp.SKColor.Parse("#FF8A33")
                    };
                    if (App._AppLang == "EN") { barEntry5_3.Label = "Away"; }
                    if (App._AppLang == "ES") { barEntry5_3.Label = "Fuera"; }

                    entries5.Add(barEntry5_3);

                    // Assigned only after all three counts have parsed.
                    Chart5a.Chart = new BarChart()
                    {
                        Entries = entries5,
                        Margin = 15,
                        LabelTextSize = 30,
                        LabelOrientation = Orientation.Vertical
                    };

                }
            }
            catch (Exception ex)
            {
                // ex.ToString() includes the exception type, message and stack trace, and all of
                // it is shown to the user in the alert.
                string _error = ex.ToString();
                await DisplayAlert("Alert", _error, "OK");
            }
            finally
            {
                // The finally block runs after success, after the null-result return and after any
                // caught exception, so these loaders always start. Each team is loaded twice with
                // different third arguments, and the fourth argument is 1 for the home team and 2
                // for the away team.
                LoadClassification(_Liga, "TOTAL", _HomeTeam, _AwayTeam);
                LoadTeamGames(_HomeTeam, _Liga, 1, 1);
                LoadTeamGames(_AwayTeam, _Liga, 2, 2);
                LoadTeamGames(_HomeTeam, _Liga, 4, 1);
                LoadTeamGames(_AwayTeam, _Liga, 4, 2);
                LoadGamesHeadToHead(_HomeTeam, _AwayTeam);

                // These flags are cleared right after the loaders are called. The calls are not
                // awaited here, so clearing them does not wait on the loaders' work.
                IsBusy = false;
                _Loading.IsVisible = false;
                ActivityIndicator1.IsRunning = false;

            }
        }
    }
}
