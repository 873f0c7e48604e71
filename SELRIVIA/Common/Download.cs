using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace SELRIVIA.Common
{
    /// <summary>
    /// Downloads of the football API, the transfers API and newsapi. Each returns null when the
    /// request or its JSON fails.
    /// </summary>
    public static class Download
    {
        /// <summary>
        /// RapidAPI answers {"api":{"results":N,"name":[items]}}: the items are the array under "api"
        /// (the league table is an array of groups, of which the first is read).
        /// </summary>
        public static async Task<T> GetDataFromFootballApi<T>(string url)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add("x-rapidapi-host", new Uri(url).Host);
                    client.DefaultRequestHeaders.Add("x-rapidapi-key", "YOUR_RAPIDAPI_KEY");
                    var content = await client.GetStringAsync(App.fUrl(url));
                    JToken lista = JObject.Parse(content)["api"].Children<JProperty>().First(p => p.Value.Type == JTokenType.Array).Value;
                    if (lista.First?.Type == JTokenType.Array) lista = lista.First;
                    return lista.ToObject<T>();
                }
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// newsapi answers {"status":"ok","totalResults":N,"articles":[items]}.
        /// </summary>
        public static async Task<T> GetData<T>(string url)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    var content = await client.GetStringAsync(App.fUrl(url));
                    return JObject.Parse(content)["articles"].ToObject<T>();
                }
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// The crest of a club, as the crest server names it.
        /// </summary>
        public static string GetTeamLogo(int teamId)
        {
            return "https://crests.example/" + teamId + ".png";
        }
    }
}
