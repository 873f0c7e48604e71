/*
 * Fetches news headlines from a Google News RSS feed chosen by the current league and language,
 * and turns them into cEntityNews entries. ListLastNews first sets the thread culture from
 * App._AppLang, then builds the query string and search term from App._AppLiga and the theme, then
 * downloads the feed and walks the channel items. Each item's date is parsed and prefixed with a
 * localized weekday name, and the list is sorted newest first. A fetch or parse failure, or an
 * empty feed, yields a single entry with HasError set instead of headlines.
 */
using SELRIVIA.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml;

namespace SELRIVIA.Services
{
    public class cNews
    {
        /// <summary>
        /// One headline row; error entries set only HasError and HasErrorDesc and leave the other
        /// fields null or default.
        /// </summary>
        public class cEntityNews
        {
            public string NewsHeader { get; set; }
            public string NewsLink { get; set; }
            public string NewsDate { get; set; }
            public string NewsPublisher { get; set; }
            public Boolean HasError { get; set; }
            public string HasErrorDesc { get; set; }
            public DateTime NewsDateDateFormat { get; set; }
            public string NewsShow { get; set; }
        }

        /// <summary>
        /// _Theme selects a topic section feed and _Find a search term; for a listed league with an
        /// empty theme, _Find is overwritten with the league's own term, so the caller's value is
        /// discarded.
        /// </summary>
        public async Task<List<cEntityNews>> ListLastNews(string _Country,string _Theme,string _Find)
        {

            // Culture defaults to pt-BR for any language code other than EN and ES.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("pt-BR");

            if (App._AppLang == "EN")
            {
                ci = new System.Globalization.CultureInfo("en-US");
            }
            if (App._AppLang == "ES")
            {
                ci = new System.Globalization.CultureInfo("es-ES");
            }

            // Sets the culture of the calling thread, which the DateTime.Parse and
            // DateTime.ToString calls below read.
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            List<cEntityNews> _ListNews = new List<cEntityNews>();

            string Link = null;
            string xmlContent = null;
            string URL_Pesquisa = null;

            // With an empty theme, each listed league code sets the query string and a fixed
            // search term; an unlisted code leaves URL_Pesquisa null, which concatenates as an
            // empty string.
            if (App._AppLiga == "BSA" && _Theme == "")
            {
                URL_Pesquisa = "hl=pt-BR&gl=BR&ceid=PT:PT-150";
                _Find = "brasileirao";
            }
            if (App._AppLiga == "PPL" && _Theme == "")
            {
                URL_Pesquisa = "hl=pt-BR&gl=PT&ceid=PT:PT-150";
                _Find = "LIGA";
            }
            if (App._AppLiga == "PSL" && _Theme == "")
            {
                URL_Pesquisa = "hl=pt-BR&gl=PT&ceid=PT:PT-150";
                _Find = "LIGA2";
            }
            if (App._AppLiga == "BSB" && _Theme == "")
            {
                URL_Pesquisa = "hl=pt-BR&gl=BR&ceid=PT:PT-150";
                _Find = "brasileiraoserieb";
            }
            if (App._AppLiga == "CHI" && _Theme == "")
            {
                URL_Pesquisa = "hl=en-US&gl=CH&ceid=EN:us-150";
                _Find = "chinesesuperleague";
            }
            if (App._AppLiga == "MLS" && _Theme == "")
            {
                URL_Pesquisa = "hl=en-US&gl=US&ceid=EN:us-150";
                _Find = "mls";
            }
            if (App._AppLiga == "PL" && _Theme == "")
            {
                URL_Pesquisa = "hl=en-US&gl=EN&ceid=EN:us-150";
                _Find = "premierleague";
            }
            if (App._AppLiga == "ELC" && _Theme == "")
            {
                URL_Pesquisa = "hl=en-US&gl=EN&ceid=EN:us-150";
                _Find = "efl championship";
            }
            if (App._AppLiga == "PD" && _Theme == "")
            {
                URL_Pesquisa = "hl=en-US&gl=EN&ceid=EN:us-150";
                _Find = "laliga";
            }
            if (App._AppLiga == "MX1" && _Theme == "")
            {
                URL_Pesquisa = "hl=es-ES&gl=MX&ceid=MX:es-150";
                _Find = "ligaMX";
            }
            if (App._AppLiga == "SAP" && _Theme == "")
            {
                URL_Pesquisa = "hl=en-US&gl=SA&ceid=SA:en-150";
                _Find = "proleague";
            }
            if (App._AppLiga == "SA" && _Theme == "")
            {
                URL_Pesquisa = "hl=en-US&gl=IT&ceid=IT:EN-150";
                _Find = "seriea";
            }
            // With a non-empty theme only the query string is set, except for CHI, MLS, ELC and
            // SAP, which also set _Find; that value is cleared again when the theme URL is built.
            // A null theme also enters these branches, since null != "" is true, but it then skips
            // the topic URL, so any _Find set here selects the search URL.
            if (App._AppLiga == "BSA" && _Theme != "")
            {
                URL_Pesquisa = "hl=pt-BR&gl=BR&ceid=PT:PT-150";
            }
            if (App._AppLiga == "PPL" && _Theme != "")
            {
                URL_Pesquisa = "hl=pt-PT&gl=PT&ceid=PT:PT-150";
            }
            if (App._AppLiga == "PSL" && _Theme != "")
            {
                URL_Pesquisa = "hl=pt-PT&gl=PT&ceid=PT:PT-150";
            }
            if (App._AppLiga == "BSB" && _Theme != "")
            {
                URL_Pesquisa = "hl=pt-BR&gl=BR&ceid=PT:PT-150";
            }
            if (App._AppLiga == "CHI" && _Theme != "")
            {
                URL_Pesquisa = "hl=en-US&gl=CH&ceid=EN:us-150";
                _Find = "chinesesuperleague";
            }
            if (App._AppLiga == "MLS" && _Theme != "")
            {
                URL_Pesquisa = "hl=en-US&gl=US&ceid=EN:us-150";
                _Find = "mls";
            }
            if (App._AppLiga == "PL" && _Theme != "")
            {
                URL_Pesquisa = "hl=en-US&gl=EN&ceid=EN:us-150";
            }
            if (App._AppLiga == "PD" && _Theme != "")
            {
                URL_Pesquisa = "hl=en-US&gl=EN&ceid=EN:us-150";
            }
            // Runs regardless of theme, so for PD with ES it overrides both earlier PD branches;
            // with a theme set, _Find is still cleared below.
            if (App._AppLiga == "PD" && App._AppLang == "ES")
            {
                URL_Pesquisa = "hl=es-ES&gl=ES&ceid=ES:es-150";
                _Find = "laliga";
            }
            if (App._AppLiga == "ELC" && _Theme != "")
            {
                URL_Pesquisa = "hl=en-US&gl=EN&ceid=EN:us-150";
                _Find = "football";
            }
            if (App._AppLiga == "MX1" && _Theme != "")
            {
                URL_Pesquisa = "hl=es-ES&gl=MX&ceid=MX:es-150";
            }
            if (App._AppLiga == "SAP" && _Theme != "")
            {
                URL_Pesquisa = "hl=en-US&gl=SA&ceid=SA:en-150";
                _Find = "proleague";
            }
            if (App._AppLiga == "SA" && _Theme != "")
            {
                URL_Pesquisa = "hl=en-US&gl=IT&ceid=IT:EN-150";
            }

            // Link priority: a non-empty theme gives the topic URL and clears _Find; only
            // otherwise does a non-empty _Find give the search URL, and with neither the plain
            // feed URL stays. Example: PL with an empty theme sets _Find to premierleague, giving
            // the search URL with q=premierleague followed by the PL query string.
            Link = "https://news.google.com/rss?"+URL_Pesquisa;

            if (_Theme != null && _Theme != "")
            {
                 Link = "https://news.google.com/rss/headlines/section/topic/"+_Theme+"?"+ URL_Pesquisa;
                _Find = "";
            }
            if (_Find != null && _Find != "")
            {
                Link = "https://news.google.com/rss/search?q=" + _Find +"&"+ URL_Pesquisa;
            }
            

            try
            {
                // The URL passes through App.fUrl before the request; any HTTP or network
                // exception goes to the catch below.
                xmlContent = await new HttpClient().GetStringAsync(App.fUrl(Link));

                // The downloaded text is turned back into UTF-8 bytes so XmlDocument.Load can read
                // it from a MemoryStream positioned at the start.
                var byteArray = Encoding.UTF8.GetBytes(xmlContent);
                var stream = new MemoryStream(byteArray);
                stream.Flush();
                stream.Position = 0;

                XmlDocument xmldoc = new XmlDocument();

                xmldoc.Load(stream);

                // Only direct children of each channel element named item are read; other channel
                // children, such as the channel title, are skipped.
                foreach (XmlNode node1 in xmldoc.DocumentElement.GetElementsByTagName("channel"))
                {

                    if (node1.Name == "channel")
                    {

                        foreach (XmlNode node in node1)
                        {



                            if (node.Name == "item")
                            {
                                cEntityNews _News = new cEntityNews();

                                // The indexers return null when an item lacks title, link, pubDate
                                // or source, and the following InnerText then throws, which sends
                                // the whole method into the catch.
                                _News.NewsHeader = node["title"].InnerText;
                                _News.NewsLink = node["link"].InnerText;
                                _News.NewsDate = node["pubDate"].InnerText;
                                // Full English weekday names in pubDate are replaced with the
                                // labels the PT/BR switch below also uses; shorter forms pass
                                // through unchanged, and NewsDate keeps the replaced text.
                                _News.NewsDate = _News.NewsDate.Replace("Monday", "Seg.");
                                _News.NewsDate = _News.NewsDate.Replace("Tuesday", "Ter.");
                                _News.NewsDate = _News.NewsDate.Replace("Wednesday", "Qua.");
                                _News.NewsDate = _News.NewsDate.Replace("Thursday", "Qui.");
                                _News.NewsDate = _News.NewsDate.Replace("Friday", "Sex.");
                                _News.NewsPublisher = node["source"].InnerText;

                                
                                    // Parsed under the thread culture set at the top; a string it
                                    // cannot read throws FormatException into the catch.
                                    _News.NewsDateDateFormat = DateTime.Parse(_News.NewsDate);
                                    
                                // DayOfWeek.ToString gives the English enum name whatever the
                                // culture, which is why both switches match English names; for EN
                                // that name is shown unchanged.
                                string _DiaSemanaOri = _News.NewsDateDateFormat.DayOfWeek.ToString();
                                string _DiaSemana = _DiaSemanaOri ;
                                // Example: a date on a Saturday gives "Sab." here, then NewsShow
                                // becomes "Sab. " followed by the culture-formatted date and time.
                                if (App._AppLang == "PT" || App._AppLang == "BR")
                                {
                                    switch (_DiaSemanaOri)
                                    {
                                        case "Monday":
                                            _DiaSemana = "Seg.";
                                            break;
                                        case "Tuesday":
                                            _DiaSemana = "Ter.";
                                            break;
                                        case "Wednesday":
                                            _DiaSemana = "Qua.";
                                            break;
                                        case "Thursday":
                                            _DiaSemana = "Qui.";
                                            break;
                                        case "Friday":
                                            _DiaSemana = "Sex.";
                                            break;
                                        case "Saturday":
                                            _DiaSemana = "Sab.";
                                            break;
                                        case "Sunday":
                                            _DiaSemana = "Dom.";
                                            break;
                                        default:
                                            _DiaSemana = "???";
                                            break;
                                    }
                                }
                                if (App._AppLang == "ES")
                                {
                                    switch (_DiaSemanaOri)
                                    {
                                        case "Monday":
                                            _DiaSemana = "Lunes";
                                            break;
                                        case "Tuesday":
                                            _DiaSemana = "Martes";
                                            break;
                                        case "Wednesday":
                                            _DiaSemana = "Miércoles.";
                                            break;
                                        case "Thursday":
                                            _DiaSemana = "Jueves.";
                                            break;
                                        case "Friday":
                                            _DiaSemana = "Viernes.";
                                            break;
                                        case "Saturday":
                                            _DiaSemana = "Sabado";
                                            break;
                                        case "Sunday":
                                            _DiaSemana = "Domingo";
                                            break;
                                        default:
                                            _DiaSemana = "???";
                                            break;
                                    }
                                }

                                    // DateTime.ToString uses the thread culture, so with pt-BR the
                                    // date prints day first.
                                    _News.NewsShow = _DiaSemana+" " + _News.NewsDateDateFormat.ToString();

                                // Strips the publisher name wherever it appears, then turns every
                                // hyphen into a dot, including hyphens inside words; e.g. "Goal -
                                // Site" with publisher Site becomes "Goal . ".
                                _News.NewsHeader = _News.NewsHeader.Replace(_News.NewsPublisher, "");
                                _News.NewsHeader = _News.NewsHeader.Replace("-", ".");

                                _ListNews.Add(_News);

                            }

                        }
                    }
                }

                // Sorting uses the parsed DateTime, not the text, so headlines come out newest
                // first regardless of their order in the feed.
                if (_ListNews.Count() > 0)
                {
                    _ListNews = _ListNews.OrderByDescending(o => o.NewsDateDateFormat).ToList();
                }
                else
                {
                    // An empty feed is reported as one entry with HasError and the text No Data,
                    // so together with the catch the method never returns an empty list.
                    cEntityNews _NewsError = new cEntityNews();
                    _NewsError.HasError = true;
                    _NewsError.HasErrorDesc = "No Data";
                    _ListNews.Add(_NewsError);
                }

            }
            catch (Exception er)
            {
                // Items read before the failure are dropped, so the error entry stands alone.
                _ListNews.Clear();
                cEntityNews _News = new cEntityNews();
                _News.HasError = true;
                // HasErrorDesc gets the full exception text, including its stack trace.
                _News.HasErrorDesc = er.ToString();
                _ListNews.Add(_News);

            }

            return _ListNews;

        }



    }
}
