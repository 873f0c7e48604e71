/*
 * Brands a news page from the league code in App._AppLiga, then loads that league's latest sports
 * headlines in the background and lists them. Tapping a headline opens its link on a new page. The
 * constructor sets the title and logo, and for some leagues the heading text, then calls ListNews.
 * The toolbar click calls ListNews again. ListNews hides the list and runs the indicator, fetches
 * off the UI thread, and then either binds the results or shows the error text carried by the
 * first entry.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AllNews : ContentPage
    {
        public AllNews()
        {
            // The if blocks below are independent checks, not else-if. A code that matches none of
            // them keeps whatever title and logo the XAML sets. MX1 changes nothing unless the
            // language is also ES.
            InitializeComponent();

            // BRASILEIRÃO SERIE A
            if (App._AppLiga == "BSA")
            {
                Title = "MEU BRASILEIRÃO - SERIE A";
                _MainLogo.Source = "seriaa_br_new.png";
            }

            if (App._AppLiga == "PPL")
            {
                Title = "PRIMEIRA LIGA";
                _MainLogo.Source = "LanvaVel_512_512_VERMELHO.png";
            }
            if (App._AppLiga == "PSL")
            {
                Title = "SEGUNDA LIGA";
                _MainLogo.Source = "icon.png";
            }
            if (App._AppLiga == "BSB")
            {
                Title = "MEU BRASILEIRÃO - SERIE B";
                _MainLogo.Source = "brasilb.png";
            }
            // CHINA
            if (App._AppLiga == "CHI")
            {
                Title = "CHINA SUPER LEAGUE";
                _MainLogo.Source = "cina_sl.png";
            }
            // MAJOR LEAGUE
            if (App._AppLiga == "MLS")
            {
                Title = "MAJOR LEAGUE SOCCER";
                _MainLogo.Source = "icon.jpg";
                _TextMain.Text = "MLS All Sports News";
            }
            // English Premier League
            if (App._AppLiga == "PL")
            {
                Title = "PREMIER LEAGUE";
                _MainLogo.Source = "premier_league_100.png";
                _TextMain.Text = "Premier League All Sports News";
            }
            // La Liga
            if (App._AppLiga == "PD")
            {
                Title = "LA LIGA";
                _MainLogo.Source = "icon.png";
                _TextMain.Text = "La Liga All Sports News";
            }
            // La Liga
            if (App._AppLiga == "PD" && App._AppLang == "ES")
            {
                Title = "LA LIGA";
                _MainLogo.Source = "icon.png";
                // This runs after the plain PD block, so with language ES it overwrites that
                // block's English heading with the Spanish one.
                _TextMain.Text = "La Liga Todas las noticias deportivas";
            }
            // English Football L. Championship
            if (App._AppLiga == "ELC")
            {
                Title = "EFL CHAMPIONSHIP";
                _MainLogo.Source = "champioship_new.png";
                _TextMain.Text = "All Sports News";
            }
            // MEX LIGA AZTECA
            if (App._AppLiga == "MX1" && App._AppLang == "ES")
            {
                Title = "LIGA MX";
                _MainLogo.Source = "mex1.png";
                _TextMain.Text = "Liga MX Todas las noticias deportivas";
            }
            // SAUDI PRO LEAGUE
            if (App._AppLiga == "SAP")
            {
                Title = "SAUDI PRO LEAGUE";
                _MainLogo.Source = "sa1.png";
                _TextMain.Text = "All Sports News";
            }
            // ITALY SERIE A
            if (App._AppLiga == "SA")
            {
                Title = "ITALY SERIE A";
                _MainLogo.Source = "seriea_new.png";
                _TextMain.Text = "All Sports News";
            }
            // The first load starts as soon as the page is built, before it is shown.
            ListNews();
        }

        private void ToolbarItem_Activated(object sender, EventArgs e)
        {

        }

        private void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            // Reloads by repeating the whole hide, wait and fetch sequence. ListNews is async
            // void, so this handler returns before the load finishes.
            ListNews();
        }

        private void ListNewsGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection leaves CurrentSelection empty, and that event is skipped.
            if (e.CurrentSelection.Count == 0) return;

            // The cast relies on the bound items being cEntityNews, which holds because ListNews
            // binds only a list of that type. Only the first selected item is used.
            SELRIVIA.Services.cNews.cEntityNews SelectEntity = (SELRIVIA.Services.cNews.cEntityNews)e.CurrentSelection[0];
            Navigation.PushAsync(new Pagelink(SelectEntity.NewsLink));

        }

        private async void ListNews()
        {

            // Clearing the source and hiding the grid first means a reload never shows the
            // previous results while the new fetch runs.
            ListNewsGrid.ItemsSource = null;
            ListNewsGrid.IsVisible = false;
            // Activity Indicator - SHOW
            ActivityIndicator1.IsRunning = true;

            // Yields for one second so the cleared list and running indicator render before the
            // load below.
            await Task.Delay(1000);

            // LIST NEWS
            SELRIVIA.Services.cNews _Classe = new SELRIVIA.Services.cNews();
            // Competição para buscar notícias
            string _Pais = App._AppLiga;
            // The league code is passed as the country argument with the theme fixed to SPORTS, so
            // the request asks for that league's sports news.
            string _Tema = "SPORTS";
            string _Pesquisa = "";

            // LOAD NEWS
            List<SELRIVIA.Services.cNews.cEntityNews> FeedList = await Task.Run(() => _Classe.ListLastNews(_Pais, _Tema, _Pesquisa));

            // CHECK IF NEWS

            if (FeedList[0].HasError == false)
            {
                // Habilitar o Grid
                // Activity Indicator - DISABLE
                ActivityIndicator1.IsRunning = false;

                // Success is judged only by the first entry's HasError flag, and then the whole
                // list is bound, including that first entry.
                ListNewsGrid.ItemsSource = FeedList;
                ListNewsGrid.IsVisible = true;
            }
            else
            {
                // Habilitar o Grid
                // Activity Indicator - DISABLE
                ActivityIndicator1.IsRunning = false;
                // The grid is made visible here, but its ItemsSource is still the null set at the
                // start of ListNews, so no rows appear while the alert shows the first entry's
                // HasErrorDesc.
                ListNewsGrid.IsVisible = true;

                // INFORM ML ERROR
                await DisplayAlert("Atenção", FeedList[0].HasErrorDesc, "OK");
            }
        }
    
    }
}
