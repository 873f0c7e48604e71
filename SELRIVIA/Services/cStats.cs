/*
 * Fetches one game's odds as JSON and deserializes them into cEntityGameOdds, reporting failures
 * through that object's erro and errodesc fields.
 */
using SELRIVIA.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;

namespace SELRIVIA.Services
{
    class cStats
    {
        public async System.Threading.Tasks.Task<cEntityGameOdds> GetGameOdds(long _GameId)
        {

            cEntityGameOdds _Return = new cEntityGameOdds();


            string link = "https://api.example/api/Content/GetGameOdds?_GameId="+_GameId.ToString()+"&_Credentials=YOUR_API_CREDENTIALS";

            try
            {
                var jsonContent = await new HttpClient().GetStringAsync(App.fUrl(link));

                // JSON nulls are skipped, so those properties keep their defaults; a throw in the
                // request or here leaves the fresh _Return, which the catch marks with erro "S".
                _Return = JsonConvert.DeserializeObject<cEntityGameOdds>(jsonContent, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });


            }
            catch (Exception er)
            {
                _Return.erro = "S";
                _Return.errodesc = er.ToString();

            }

            return _Return;
        }
    }
}
