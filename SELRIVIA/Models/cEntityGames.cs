/*
 * Groups the data shapes for match listings as nested classes inside an otherwise empty
 * cEntityGames. A cjogosdia carries a count and a list of Fixture records, and each Fixture holds
 * a Links and a Result object plus flat team, score, odds, color and text fields. cOrdenaGrafico
 * is a separate small value, type and color triple. None of these classes has logic, so every
 * value is whatever the code that fills them sets.
 */
using System.Collections.Generic;

namespace SELRIVIA.Models
{
    public class cEntityGames
    {
        /// <summary>
        /// Link fields are typed object, so any value can be stored in them; readers must check the
        /// runtime type before use.
        /// </summary>
        public class Links
        {
            public object self { get; set; }
            public object competition { get; set; }
            public object homeTeam { get; set; }
            public object awayTeam { get; set; }
        }

        /// <summary>
        /// Like Links, every score field is object, so numbers, nested objects and null all fit;
        /// readers must cast or inspect them before doing arithmetic.
        /// </summary>
        public class Result
        {
            public object goalsHomeTeam { get; set; }
            public object goalsAwayTeam { get; set; }
            public object halfTime { get; set; }
        }

        /// <summary>
        /// One match row combining ids, teams, scores, odds and display strings; it carries its own
        /// HasError and ErrorDescription pair.
        /// </summary>
        public class Fixture
        {
            /// <summary>
            /// idgame is int while idExterno is long; keep the types when copying ids, since an
            /// idExterno above int.MaxValue (2147483647) would overflow an int.
            /// </summary>
            public int idgame { get; set; }
            public Links _links { get; set; }
            /// <summary>
            /// _date and _time are kept as strings; nothing here parses them, so their format is
            /// whatever the source supplies.
            /// </summary>
            public string _date { get; set; }
            /// <summary>
            /// status is numeric, while gameStatus and prevstatus are separate fields; setting one
            /// does not update the others.
            /// </summary>
            public int status { get; set; }
            public int matchday { get; set; }
            public string homeTeamName { get; set; }
            public string awayTeamName { get; set; }
            public string homeTeamName_Logo { get; set; }
            public string awayTeamName_Logo { get; set; }
            public string resultado { get; set; }
            public long idExterno { get; set; }
            public Result result { get; set; }
            /// <summary>
            /// odds is a single double, separate from the decimal Odd1 to Oddx2 and OddMore/OddLess
            /// sets below.
            /// </summary>
            public double odds { get; set; }
            public string leagueName { get; set; }
            public string _time { get; set; }
            public string casa { get; set; }
            public string fora { get; set; }
            public string jogoscasa { get; set; }
            public string jogosfora { get; set; }
            public string vitoriascasa { get; set; }
            public string empatescasa { get; set; }
            public string derrotascasa { get; set; }
            public string vitoriasfora { get; set; }
            public string empatesfora { get; set; }
            public string derrotasfora { get; set; }
            /// <summary>
            /// casagolosmarcados is a string while the other goal counts here are int; the Alfa
            /// fields further down hold string forms of some counts.
            /// </summary>
            public string casagolosmarcados { get; set; }
            public int casagolossofridos { get; set; }
            public int foragolosmarcados { get; set; }
            public int foragolossofridos { get; set; }
            public int finalgolossofridos { get; set; }
            public int finalgolosmarcados { get; set; }
            public int idcasa { get; set; }
            public int idfora { get; set; }
            public int casagolosmarcadoshalf { get; set; }
            public int casagolossofridoshalf { get; set; }
            public int foragolosmarcadoshalf { get; set; }
            public int foragolossofridoshalf { get; set; }
            public string prevgolosh { get; set; }
            public string prevgolosa { get; set; }
            public int prevstatus { get; set; }
            public string games_percentprev { get; set; }
            public string imagem { get; set; }
            public string cBgColor { get; set; }
            public string cFrColor { get; set; }
            public string cFr1Color { get; set; }
            public string cFrResultColor { get; set; }
            public string contry_img { get; set; }
            public string gameStatus { get; set; }
            public string gameResult { get; set; }
            /// <summary>
            /// Five Analise groups, each a V, E and D decimal triple; they are independent
            /// properties with no ordering or sum enforced.
            /// </summary>
            public decimal Analise1V { get; set; }
            public decimal Analise1E { get; set; }
            public decimal Analise1D { get; set; }
            public decimal Analise2V { get; set; }
            public decimal Analise2E { get; set; }
            public decimal Analise2D { get; set; }
            public decimal Analise3V { get; set; }
            public decimal Analise3E { get; set; }
            public decimal Analise3D { get; set; }
            public decimal Analise4V { get; set; }
            public decimal Analise4E { get; set; }
            public decimal Analise4D { get; set; }
            public decimal Analise5V { get; set; }
            public decimal Analise5E { get; set; }
            public decimal Analise5D { get; set; }
            /// <summary>
            /// Odd1 to Oddx2 are decimal; the Odd*Str, BgOdd* and FgOdd* groups below each have one
            /// string per same outcome (1, X, 2, 1X, 12, X2) and must be set separately.
            /// </summary>
            public decimal Odd1 { get; set; }
            public decimal Oddx { get; set; }
            public decimal Odd2 { get; set; }
            public decimal Odd1x { get; set; }
            public decimal Odd12 { get; set; }
            public decimal Oddx2 { get; set; }
            public decimal OddMore05 { get; set; }
            public decimal OddMore15 { get; set; }
            public decimal OddMore25 { get; set; }
            public decimal OddLess05 { get; set; }
            public decimal OddLess15 { get; set; }
            public decimal OddLess25 { get; set; }
            public string liga { get; set; }
            public string gameBet { get; set; }
            public string valueBet { get; set; }
            public string logohome { get; set; }
            public string logoaway { get; set; }
            public string textresult { get; set; }
            public string textperc { get; set; }
            public string textodd { get; set; }
            public string Odd1Str { get; set; }
            public string OddxStr { get; set; }
            public string Odd2Str { get; set; }
            public string Odd1xStr { get; set; }
            public string Odd12Str { get; set; }
            public string Oddx2Str { get; set; }
            public string BgOdd1 { get; set; }
            public string BgOddX { get; set; }
            public string BgOdd2 { get; set; }
            public string BgOdd1X { get; set; }
            public string BgOdd12 { get; set; }
            public string BgOddX2 { get; set; }
            public string FgOdd1 { get; set; }
            public string FgOddX { get; set; }
            public string FgOdd2 { get; set; }
            public string FgOdd1X { get; set; }
            public string FgOdd12 { get; set; }
            public string FgOddX2 { get; set; }
            /// <summary>
            /// isfavorite is an int, not a bool, so callers compare it against a number.
            /// </summary>
            public int isfavorite { get; set; }
            public string corbutao { get; set; }
            /// <summary>
            /// halftimescore and fultimescore are text fields independent of the numeric goal
            /// counts above.
            /// </summary>
            public string halftimescore { get; set; }
            public string fultimescore { get; set; }
            public bool HasError { get; set; }
            public string corcasa { get; set; }
            public string corfora { get; set; }
            public string previsao { get; set; }
            public string FgPrevisao { get; set; }
            public string casagolosmarcadosAlfa { get; set; }
            public string casagolossofridosAlfa { get; set; }
            public string betType { get; set; }
            public string ErrorDescription { get; set; }
            public string Linkvideo { get; set; }
            public string Linkfotovideo { get; set; }
            public string homeStadium { get; set; }
            public string finalgolossofridosalfa { get; set; }
            public string finalgolosmarcadosalfa { get; set; }

            public string LinkSumario { get; set; }
            public string TextoBtn1 { get; set; }
            public string TextoBtn2 { get; set; }



        }

        /// <summary>
        /// count is a separate int, not derived from fixtures.Count, so the two can differ;
        /// fixtures has no initializer and is null until set.
        /// </summary>
        public class cjogosdia
        {
            public object timeFrameStart { get; set; }
            public object timeFrameEnd { get; set; }
            public int count { get; set; }
            public IList<Fixture> fixtures { get; set; }
        }

        /// <summary>
        /// Holds one decimal _Valor with a _Tipo string and a _ColorHome string.
        /// </summary>
        public class cOrdenaGrafico
        {
            public decimal _Valor { get; set; }
            public string _Tipo { get; set; }
            public string _ColorHome { get; set; }
        }





    }
}
