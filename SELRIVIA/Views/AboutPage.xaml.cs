/*
 * Sets up a league home page from the code in App._AppLiga. It records the device's UTC offset in
 * App._utctime, picks the title, logo and news heading for that code, then loads that league's
 * latest news from Services.cNews into a list. While news loads, a spinner runs and the list is
 * hidden; the toolbar button reruns the same load. Tapping a news item or the image button pushes
 * a Pagelink page for a URL.
 */
namespace SELRIVIA.Views
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {

        public AboutPage()
        {
            InitializeComponent();

            DateTime now = DateTime.Now;
            DateTime utcNow = now.ToUniversalTime();
            // Subtracting the UTC time from local time gives the local offset, and .Hours keeps
            // only whole hours. For example, at UTC-3 this stores -3, and at +5:30 it stores 5.
            // The value is kept on App so other pages can read it.
            App._utctime = (now - utcNow).Hours;

            // Each league code is checked by its own if. A code that matches none of them leaves
            // whatever the XAML sets. The CHI branch sets no news heading, and PD and MX1 also
            // depend on App._AppLang: PD sets its labels only for EN or ES, and MX1 only for ES.
            if (App._AppLiga == "BSA")
            {
                this.Title = "BRASILEIRÃO SERIE A 2023";
                _MainLogo.Source = "seriaa_br_new.png";
                _TextNews.Text = "Ultimas Noticias Brasileirão";
            }
            if (App._AppLiga == "PPL")
            {
                this.Title = "PRIMEIRA LIGA";
                _MainLogo.Source = "ptbwin.png";
                _TextNews.Text = "Ultimas Primeira Liga";
            }
            if (App._AppLiga == "PSL")
            {
                this.Title = "SEGUNDA LIGA";
                _MainLogo.Source = "liga2_icon.png";
                _TextNews.Text = "Ultimas Segunda Liga";
            }
            if (App._AppLiga == "BSB")
            {
                this.Title = "BRASILEIRÃO - SERIE B 2023";
                _MainLogo.Source = "brasilb.png";
                _TextNews.Text = "Ultimas Noticias Brasileirão B";
            }
            if (App._AppLiga == "CHI")
            {
                this.Title = "CHINA SUPER LEAGUE";
                _MainLogo.Source = "cina_sl.png";
            }
            if (App._AppLiga == "MLS")
            {
                this.Title = "MAJOR LEAGUE SOCCER";
                _MainLogo.Source = "icon.jpg";
                _TextNews.Text = "MLS Latest News";
            }
            if (App._AppLiga == "PL")
            {
                this.Title = "PREMIER LEAGUE";
                _MainLogo.Source = "PL_GOLDEDITION_100.png";
                _TextNews.Text = "Premier League Latest News";
            }
            if (App._AppLiga == "PD")
            {
                if(App._AppLang == "EN")
                {
                    this.Title = "LA LIGA";
                    _MainLogo.Source = "icon.png";
                    _TextNews.Text = "La Liga Latest News";
                }
                if (App._AppLang == "ES")
                {
                    this.Title = "LA LIGA";
                    _MainLogo.Source = "icon.png";
                    _TextNews.Text = "La Liga Ultimas Noticias";
                }
            }
            if (App._AppLiga == "ELC")
            {
                this.Title = "EFL CHAMPIONSHIP";
                _MainLogo.Source = "champioship_new.png";
                _TextNews.Text = "EFL Championship Latest News";
            }
            if (App._AppLiga == "MX1")
            {
                if (App._AppLang == "ES")
                {
                    this.Title = "LIGA MX";
                    _MainLogo.Source = "mex1.png";
                    _TextNews.Text = "Liga MX Ultimas Noticias";
                }
            }
            if (App._AppLiga == "SAP")
            {
                this.Title = "SAUDI PRO LEAGUE";
                _MainLogo.Source = "sa1.png";
                _TextNews.Text = "Pro League Latest News";
            }
            if (App._AppLiga == "SA")
            {
                this.Title = "ITALY SERIE A";
                _MainLogo.Source = "seriea_new.png";
                _TextNews.Text = "Serie A Latest News";
            }

            GetPub(App._AppLiga);

            // ListNews is async void, so the constructor returns before the news arrives. The page
            // is shown first and filled in later.
            ListNews();

        }

        void ListBookings_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private async void GetPub(string _AppToSearch) 
        {
            


        }





        /// <summary>
        /// Clears and hides the list and starts the spinner, then waits one second. It then fetches
        /// the news on a worker thread. After the await, the grid and the alert are updated from
        /// the continuation.
        /// </summary>
        private async void ListNews()
        {
            ListNewsGrid.ItemsSource = null;
            ListNewsGrid.IsVisible = false;
            ActivityIndicator1.IsRunning = true;
            
            await Task.Delay(1000);

            Services.cNews _Classe = new Services.cNews();

            String _Pais = App._AppLiga;
            String _Tema = "";
            String _Pesquisa = "";
            // Task.Run keeps the fetch off the calling thread, which awaits it without blocking.
            List<Services.cNews.cEntityNews> _News = await Task.Run(() => _Classe.ListLastNews(_Pais, _Tema, _Pesquisa));

            // Errors come back inside the list itself, with the flag and its message set on the
            // first entry, so only that entry is checked.
            if (!_News[0].HasError)
            {
                ActivityIndicator1.IsRunning = false;

                ListNewsGrid.ItemsSource = _News;
                ListNewsGrid.IsVisible = true;
            }
            else
            {
                ActivityIndicator1.IsRunning = false;
                // On error, ItemsSource is still null from the start of the method, so the list
                // shows as empty behind the alert.
                ListNewsGrid.IsVisible = true;

                await DisplayAlert("Atenção", _News[0].HasErrorDesc, "OK");

            }
        }

        /// <summary>
        /// With SelectionMode Single, CurrentSelection holds at most one item. Clearing the
        /// selection leaves it empty, and that event is skipped.
        /// </summary>
        void ListNewsGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.CurrentSelection.Count == 0) return;

            Services.cNews.cEntityNews _current = (Services.cNews.cEntityNews)e.CurrentSelection[0];

            // PushAsync is not awaited, so the handler returns at once. The selection stays set,
            // which means tapping the same item again raises no new event.
            Navigation.PushAsync(new Pagelink(_current.NewsLink));

            
        }

        void Menu1_Activated(object sender, EventArgs e)
        {

        }

        void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            // Reruns the whole load, so the current list is cleared and the one-second wait
            // repeats.
            ListNews();
        }

        void ImageButton_Clicked(object sender, EventArgs e)
        {
            String _url = " https://partner-site.example/";


            // Opens this fixed address in the same Pagelink page used for news items.
            Navigation.PushAsync(new Pagelink(_url));
            
        }



    }
}
