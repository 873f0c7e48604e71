using SELRIVIA.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;

namespace SELRIVIA.Services
{
    class cClassification
    {
        /// <summary>
        /// Fetches a league's table (action TOTAL, HOME or AWAY). It never throws; on failure it
        /// returns an object with HasError and the reason in ErrorDescription.
        /// </summary>
        public async System.Threading.Tasks.Task<cClassificacao> GetClassification(string _Liga, string _Action, int _ClubHome, int _ClubAway, int _Dia)
        {

            cClassificacao _Return = new cClassificacao();

            string link = "https://webservice1.standings.example/api/Bet/GetMyLeague?league=" + _Liga + "&action=" + _Action;

            try
            {
                var jsonContent = await new HttpClient().GetStringAsync(App.fUrl(link));

                _Return = JsonConvert.DeserializeObject<cClassificacao>(jsonContent) ?? new cClassificacao { HasError = true, ErrorDescription = "No Data" };
            }
            catch (Exception er)
            {
                _Return.HasError = true;
                _Return.ErrorDescription = er.ToString();
            }

            return _Return;
        }
    }
}
