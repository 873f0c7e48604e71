/*
 * League row with ids, a name, an odds string and a cErro/cerrodesc error pair; cListaJogos keeps
 * a list of them.
 */
namespace SELRIVIA.Models
{
    public class cEntityLeague
    {
        public int cId { get; set; }
        public string cNome { get; set; }
        public int cIdBet { get; set; }
        public string cErro { get; set; }
        public string cerrodesc { get; set; }
        public int cIdClube { get; set; }
        public string codds { get; set; }
    }
}
