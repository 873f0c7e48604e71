using System.Collections.Generic;

namespace SELRIVIA.Models
{
    /// <summary>
    /// A club as the web service gives it: in a table row, and with its squad for the club page.
    /// </summary>
    public class teams_update
    {
        public int id { get; set; }
        public string name { get; set; }
        public string crestUrl { get; set; }
        public string venue { get; set; }
        public List<cEntityPlayer> squad { get; set; }
    }
}
