/*
 * Season data held by cClassificacao.season; winner is typed object, so it accepts any value.
 */
namespace SELRIVIA.Models
{
    public class Season
    {
        public int id { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        public int currentMatchday { get; set; }
        public object winner { get; set; }
    }
}
