/*
 * Data holder with one href string, used as cClassificacao.competition.
 */
namespace SELRIVIA.Models
{
    public class Competition
    {
        public string href { get; set; }
    }
}
