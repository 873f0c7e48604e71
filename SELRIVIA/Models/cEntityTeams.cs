/*
 * Team record with an int team_id and string fields; team_value and its date are text, not
 * numbers, and cErro with cerrodesc reports a failure.
 */
using System;

namespace SELRIVIA.Models
{
    public class cEntityTeams
    {

        public int team_id { get; set; }
        public string team_name { get; set; }

        public string team_big_logo { get; set; }

        public string team_stadium { get; set; }
        public string team_value { get; set; }
        public string team_value_date { get; set; }
        public string team_descri { get; set; }
        public string cBgColor { get; set; }

        public Boolean cErro { get; set; }
        public string cerrodesc { get; set; }

    }
}
