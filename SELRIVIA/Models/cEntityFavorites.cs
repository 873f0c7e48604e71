/*
 * Holds a single integer gameid, with no other state or behavior.
 */
namespace SELRIVIA.Models
{
    public class cEntityFavorites
    {
        public int gameid { get; set; }
    }
}
