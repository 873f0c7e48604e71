/*
 * Receives one game's odds from the JSON that cStats.GetGameOdds deserializes, keyed by the idGame
 * string. The full-time values are double while the HT set is decimal, so moving values between
 * the two sets needs an explicit conversion.
 */
namespace SELRIVIA.Models
{
    public class cEntityGameOdds
    {
        public string idGame { get; set; }



        public double home_win { get; set; }
        public double draw { get; set; }
        public double away_win { get; set; }
        public double home_dnb { get; set; }
        public double away_dnb { get; set; }
        public double more_05 { get; set; }
        public double more_15 { get; set; }
        public double more25 { get; set; }
        public double less_05 { get; set; }
        public double less_15 { get; set; }
        public double less_25 { get; set; }
        public double win_1x { get; set; }
        public double win_12 { get; set; }
        public double win2x { get; set; }
        /// <summary>
        /// cStats.GetGameOdds sets this to "S" when the request or parsing throws, and puts the
        /// exception text in errodesc; JSON nulls are ignored, so absent values stay 0.
        /// </summary>
        public string erro { get; set; }
        public string errodesc { get; set; }
        public decimal home_winHT { get; set; }
        public decimal drawHT { get; set; }
        public decimal away_winHT { get; set; }
        public decimal home_dnbHT { get; set; }
        public decimal away_dnbHT { get; set; }
        public decimal more_05HT { get; set; }
        public decimal more_15HT { get; set; }
        public decimal more25HT { get; set; }
        public decimal less_05HT { get; set; }
        public decimal less_15HT { get; set; }
        public decimal less_25HT { get; set; }
        public decimal win_1xHT { get; set; }
        public decimal win_12HT { get; set; }
        public decimal win2xHT { get; set; }
    }
}
