namespace SELRIVIA.Models
{
    /// <summary>
    /// One row of the league table. last_1..6 are the latest results (W/D/L) the colours are
    /// picked from, result_1..6 the letters shown; the colour fields are set by the pages.
    /// </summary>
    public class Table
    {
        public int position { get; set; }
        public teams_update team { get; set; }
        public int playedGames { get; set; }
        public int won { get; set; }
        public int draw { get; set; }
        public int lost { get; set; }
        public int points { get; set; }
        public int goalsFor { get; set; }
        public int goalsAgainst { get; set; }
        public string cBgColor { get; set; }
        public string cFrColor { get; set; }
        public string backcolor { get; set; }
        public string forecolor { get; set; }
        public string last_1 { get; set; }
        public string last_2 { get; set; }
        public string last_3 { get; set; }
        public string last_4 { get; set; }
        public string last_5 { get; set; }
        public string last_6 { get; set; }
        public string result_1 { get; set; }
        public string result_2 { get; set; }
        public string result_3 { get; set; }
        public string result_4 { get; set; }
        public string result_5 { get; set; }
        public string result_6 { get; set; }
        public string cBgColorGame1 { get; set; }
        public string cBgColorGame2 { get; set; }
        public string cBgColorGame3 { get; set; }
        public string cBgColorGame4 { get; set; }
        public string cBgColorGame5 { get; set; }
        public string cBgColorGame6 { get; set; }
    }
}
