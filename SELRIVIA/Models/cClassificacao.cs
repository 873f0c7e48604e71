/*
 * Groups a BookNr and DateTable string with competition, season and standings objects, plus
 * HasError and ErrorDescription fields.
 */
namespace SELRIVIA.Models
{
    public class cClassificacao
    {
        public string BookNr { get; set; }
        public string DateTable { get; set; }
        public bool HasError { get; set; }

        public string ErrorDescription { get; set; }

        public Models.Competition competition { get; set; }
        public Models.Season season { get; set; }
        public Models.Standing standings { get; set; }
    }
}
