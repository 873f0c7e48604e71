using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        // Language (PT, BR, EN, ES) and league code of the whole app; OtherLeagues changes them.
        public static string _AppLang = "BR";
        public static string _AppLiga = "BSA";

        // Hours from UTC, set by the news page when it opens.
        public static int _utctime;

        // 1 once an advert was closed in this session, 0 when it failed to load.
        public static int _Pub1;

        // The two clubs of the last game whose statistics opened the standings.
        public static int _AppHomeId;
        public static int _AppAwayId;

        // Web service that answers in place of the app's servers (null on a phone).
        public static string _WebService = Environment.GetEnvironmentVariable("SELRIVIA_WEBSERVICE");

        public App()
        {
            InitializeComponent();

            MainPage = new AppShell();
        }

        /// <summary>
        /// Every URL the app fetches passes here: with _WebService set, its path and query go to
        /// that server instead; otherwise it stays as written.
        /// </summary>
        public static string fUrl(string _Url)
        {
            if (string.IsNullOrEmpty(_WebService)) return _Url;
            return _WebService.TrimEnd('/') + new Uri(_Url).PathAndQuery;
        }
    }
}
