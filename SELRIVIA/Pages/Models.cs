using System.Collections.Generic;

namespace SELRIVIA.Pages
{
    /// <summary>
    /// A row of the football API's league table.
    /// </summary>
    public class Ranking
    {
        public int rank { get; set; }
        public int team_id { get; set; }
        public string teamName { get; set; }
        public string logo { get; set; }
        public int points { get; set; }
        public int goalsDiff { get; set; }
        public RankingGames all { get; set; }
    }

    public class RankingGames
    {
        public int played { get; set; }
        public int win { get; set; }
        public int draw { get; set; }
        public int lose { get; set; }
    }

    public class RankingsModel : List<Ranking> { }

    /// <summary>
    /// A live game of the football API; the logos and the extra-time text are set by the client.
    /// </summary>
    public class Football
    {
        public int fixture_id { get; set; }
        public int homeTeamId { get; set; }
        public int awayTeamId { get; set; }
        public string homeTeam { get; set; }
        public string awayTeam { get; set; }
        public int? goalsHomeTeam { get; set; }
        public int? goalsAwayTeam { get; set; }
        public string statusShort { get; set; }

        public string logogHome { get; set; }
        public string logogAway { get; set; }
        public string extraTime { get; set; }
    }

    public class FootballModel : List<Football> { }

    /// <summary>
    /// A transfer of the transfers API.
    /// </summary>
    public class Player
    {
        public string player_name { get; set; }
        public string team_in { get; set; }
        public string team_out { get; set; }
        public string transfer_date { get; set; }
        public string type { get; set; }
    }

    public class TransfersModel : List<Player> { }
}
