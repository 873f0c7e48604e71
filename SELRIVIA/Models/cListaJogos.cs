/*
 * Flat game record combining match identity, teams, scores, a league list and a full set of
 * full-time and HT odds. It has no logic of its own.
 */
using System;
using System.Collections.Generic;

namespace SELRIVIA.Models
{
    public class cListaJogos
    {
        /// <summary>
        /// cIdJogo is long, the same type cStats.GetGameOdds takes as its _GameId parameter.
        /// </summary>
        public long cIdJogo { get; set; }
        /// <summary>
        /// ligas starts as an empty list, so it is never null unless a caller assigns null.
        /// </summary>
        public List<cEntityLeague> ligas { get; set; } = new List<cEntityLeague>();
        public string cJogoEqipas { get; set; }
        public string cLiga { get; set; }

        public int casa_id { get; set; }
        public int fora_id { get; set; }
        /// <summary>
        /// All odds here are decimal, whereas cEntityGameOdds holds its full-time odds as double;
        /// copying from it needs an explicit cast per field, e.g. (decimal)odds.home_win.
        /// </summary>
        public decimal home_win { get; set; }
        public decimal draw { get; set; }
        public decimal away_win { get; set; }
        public decimal home_dnb { get; set; }
        public decimal away_dnb { get; set; }
        public decimal more_05 { get; set; }
        public decimal more_15 { get; set; }
        public decimal more25 { get; set; }
        public decimal less_05 { get; set; }
        public decimal less_15 { get; set; }
        public decimal less_25 { get; set; }
        public decimal win_1x { get; set; }
        public decimal win_12 { get; set; }
        public decimal win2x { get; set; }
        public int league { get; set; }
        /// <summary>
        /// home_goals and away_gols are int; home_goals_alfa, away_gols_alfa and status_alfa are
        /// separate text fields that are not kept in sync with them.
        /// </summary>
        public int home_goals { get; set; }
        public int away_gols { get; set; }
        public int bet { get; set; }
        public string game_date { get; set; }
        public string game_hour { get; set; }
        public string nome_liga { get; set; }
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
        public int used { get; set; }
        public Boolean HasError { get; set; }
        public string HasErrorDesc { get; set; }
        public string nome_casa { get; set; }
        public string nome_fora { get; set; }
        public string flag_image { get; set; }
        public string home_goals_alfa { get; set; }
        public string away_gols_alfa { get; set; }
        public string status_alfa { get; set; }




    }
}
