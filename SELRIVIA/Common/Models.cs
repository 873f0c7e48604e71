using System.Collections.Generic;

namespace SELRIVIA.Common
{
    // Declared here, not in SELRIVIA.Pages: there the name would be ambiguous with the page
    // SELRIVIA.Views.TeamDetails.
    /// <summary>
    /// A team of the football API.
    /// </summary>
    public class TeamDetails
    {
        public int team_id { get; set; }
        public string name { get; set; }
        public string logo { get; set; }
        public string country { get; set; }
        public string venue_name { get; set; }
    }

    public class TeamDetailsModel : List<TeamDetails> { }

    /// <summary>
    /// An article of newsapi's top headlines.
    /// </summary>
    public class Item
    {
        public string title { get; set; }
        public string description { get; set; }
        public string url { get; set; }
        public string urlToImage { get; set; }
        public string publishedAt { get; set; }
    }

    public class FootballFeedsModel : List<Item> { }
}
