using System.Collections.Generic;

namespace SELRIVIA.Models
{
    /// <summary>
    /// The league table of a standings payload.
    /// </summary>
    public class Standing
    {
        public List<Table> table { get; set; }
    }
}
