/*
 * Shows the upcoming fixtures for the selected league, with the page title and the league header
 * taken from the app-wide language and league codes. The constructor sets these labels and then
 * starts ListGames, which fetches fixtures from cGames on a pool thread and binds them to the list
 * while a spinner runs. Each list row's buttons read the Fixture from their BindingContext and
 * then open a video link in the browser, push a statistics page, or push a page built from a
 * summary id. Missing data gets an alert in the current language instead.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SELRIVIA.Services;
using SELRIVIA.Models;


namespace SELRIVIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NextGames : ContentPage
    {
        bool _StarApp = true;

        /// <summary>
        /// Any league code not matched below leaves the header text and logo as the XAML set them.
        /// PD gets a header only for EN and ES, and MX1 only for ES.
        /// </summary>
        public NextGames()
        {
            InitializeComponent();
            if (App._AppLang == "PT" || App._AppLang == "BR") { this.Title = "Proximos Jogos"; }
            if (App._AppLang == "EN") { this.Title = "Next Games"; }
            if (App._AppLang == "ES") { this.Title = "Proximos Partidos"; }

            if (App._AppLiga == "BSA") { _LigaName.Text = "BRASILEIRÃO - SERIE A"; _ImgLogo.Source = "seriaa_br_new.png"; }
              
            if (App._AppLiga == "PPL") { _LigaName.Text = "PRIMEIRA LIGA"; _ImgLogo.Source = "ptbwin.png"; }

            if (App._AppLiga == "PSL") { _LigaName.Text = "SEGUNDA LIGA"; _ImgLogo.Source = "liga2_icon.png"; }

            if (App._AppLiga == "BSB") { _LigaName.Text = "BRASILEIRÃO - SERIE B"; _ImgLogo.Source = "brasilb.png"; }

            if (App._AppLiga == "CHI") { _LigaName.Text = "CHINA SUPER LEAGUE"; _ImgLogo.Source = "cina_sl.png"; }

            if (App._AppLiga == "MLS") { _LigaName.Text = "MAJOR LEAGUE SOCCER"; _ImgLogo.Source = "icon.png"; }

            if (App._AppLiga == "PL") { _LigaName.Text = "PREMIER LEAGUE"; _ImgLogo.Source = "PL_GOLDEDITION_100.png"; }

            if (App._AppLiga == "ELC") { _LigaName.Text = "EFL CHAMPIONSHIP"; _ImgLogo.Source = "champioship_new.png"; }

            if (App._AppLiga == "PD" && App._AppLang == "EN") { _LigaName.Text = "LA LIGA"; _ImgLogo.Source = "icon.png"; }

            if (App._AppLiga == "PD" && App._AppLang == "ES") { _LigaName.Text = "LA LIGA"; _ImgLogo.Source = "icon.png"; }

            if (App._AppLiga == "SAP") { _LigaName.Text = "PRO LEAGUE"; _ImgLogo.Source = "sa1.png"; }

            if (App._AppLiga == "MX1" && App._AppLang == "ES") { _LigaName.Text = "LIGA MX"; _ImgLogo.Source = "mex1.png"; }

            if (App._AppLiga == "SA") {_LigaName.Text = "SERIE A"; _ImgLogo.Source = "seriea_new.png"; }

            // ListGames is async void, so the constructor returns at its first await and the list
            // fills in later.
            ListGames();

        }

        async void ListViewtodaygames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Hides and clears the list and starts the spinner. After a fixed one-second wait it
        /// fetches the fixtures and reverses those steps. The constructor and both toolbar handlers
        /// run this same sequence.
        /// </summary>
        async void ListGames()
        {
            // Clearing the source first means a refresh never shows the previous fixtures while
            // the new ones load.
            this.ListViewtodaygames.ItemsSource = null;
            this.ListViewtodaygames.IsVisible = false;
            this.ActivityIndicatorPlayer.IsRunning = true;
            await Task.Delay(1000);

            cGames _Classe = new cGames();
            // GetNextGames runs on a pool thread, and the await lets the page go on drawing until
            // it finishes and the list is shown again.
            cEntityGames.cjogosdia _Temp = await Task.Run(() => { return _Classe.GetNextGames(); });

            this.ActivityIndicatorPlayer.IsRunning = false;
            this.ListViewtodaygames.IsVisible = true;
            // Each item here becomes the BindingContext of its row, which is where the button
            // handlers below get their Fixture.
            this.ListViewtodaygames.ItemsSource = _Temp.fixtures;
        }

        /// <summary>
        /// The cast assumes the tapped button sits in a list row whose item is a Fixture.
        /// </summary>
        private async void ImageButton_Clicked(object sender, EventArgs e)
        {
            ImageButton _btn = (ImageButton)sender;
            cEntityGames.Fixture _t = ((cEntityGames.Fixture)_btn.BindingContext);

            // Only an empty string is treated as no video. A null link passes this test, the Uri
            // constructor throws, and the empty catch leaves the tap with no effect.
            if (_t.Linkvideo != "")
            {
                
                    try
                    {
                        if (_t.Linkvideo == "") return;
                        Uri uri = new Uri(_t.Linkvideo);
                        var options = new BrowserLaunchOptions
                        {
                            LaunchMode = BrowserLaunchMode.SystemPreferred,
                            TitleMode = BrowserTitleMode.Show
                        };
                        // SystemPreferred asks the platform for its preferred browser mode, with
                        // the page title shown.
                        await Browser.OpenAsync(uri, options);

                    }
                    catch(Exception) { }

                
            }
            else
            {
                // One alert per language. A code other than PT, BR, EN or ES shows nothing.
                if (App._AppLang == "PT" || App._AppLang == "BR") { await DisplayAlert("ATENÇÃO", "Sem Video Disponivel", "OK"); }
                if (App._AppLang == "EN") { await DisplayAlert("ATENTION", "No HighLights Availabel", "OK"); }
                if (App._AppLang == "ES") { await DisplayAlert("ATENCIÓN", "No hay destacados disponibles", "OK"); }

            }
        }

        async void Button_Clicked(object sender, EventArgs e)
        {

            Button _btn = (Button)sender;
            cEntityGames.Fixture _t = ((cEntityGames.Fixture)_btn.BindingContext);

            // An idExterno of zero marks a fixture without statistics. Any other value opens
            // GameStatistics with the whole fixture.
            if (_t.idExterno == 0)
            {
                if (App._AppLang == "PT" || App._AppLang == "BR") { await DisplayAlert("ATENÇÃO", "Sem Estatisticas Disponivel por agora", "OK"); }
                if (App._AppLang == "EN") { await DisplayAlert("ATENTION", "No Statistics Available for now", "OK"); }
                if (App._AppLang == "ES") { await DisplayAlert("ATENCIÓN", "No hay informacion disponible", "OK"); }
            }
            else
            {
                await Navigation.PushAsync(new GameStatistics(_t));
                // Runs after the push completes, so no row stays selected when the user comes
                // back.
                ListViewtodaygames.SelectedItem = null;
            }
        }

        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            Button _btn = (Button)sender;
            cEntityGames.Fixture _t = ((cEntityGames.Fixture)_btn.BindingContext);

            string _fsid = null;

            // A null or empty LinkSumario means no summary. ES gets no alert here.
            if (_t.LinkSumario =="" || _t.LinkSumario == null) {
                if (App._AppLang == "PT" || App._AppLang == "BR") { await DisplayAlert("ATENÇÃO", "Sem Ficha de jogo Disponivel", "OK"); }
                if (App._AppLang == "EN") { await DisplayAlert("ATENTION", "No summary available for now", "OK"); }
            }
            else
            {
                int _Len = _t.LinkSumario.Length;
                 _fsid = _t.LinkSumario;

                string _link = null;

                // Replace removes every occurrence, not only a leading one; for example, "g_1_abc"
                // becomes "abc".
                if (_fsid.Contains("g_1_")) { _fsid = _fsid.Replace("g_1_",""); }

                // The id goes into a summary address in the site's edition for each language. For
                // any other code _link stays null and is passed to Pagelink as null.
                if (App._AppLang == "PT") { _link = "https://www.flashscore.pt/jogo/" + _fsid + "/#/sumario-do-jogo/sumario-do-jogo"; }
                if (App._AppLang == "BR") { _link = "https://www.flashscore.com.br/jogo/" + _fsid + "/#/resumo-de-jogo/resumo-de-jogo"; }
                if (App._AppLang == "EN") { _link = "https://www.flashscore.com/match/" +_fsid + "/#/match-summary/match-summary"; }
                if (App._AppLang == "ES") { _link = "https://www.flashscore.es/partido/" + _fsid + "/#/resumen-del-partido"; }

                await Navigation.PushAsync(new Pagelink(_link));
                ListViewtodaygames.SelectedItem = null;

            }

           

            
        }

        /// <summary>
        /// Reloads through the same ListGames path as the constructor.
        /// </summary>
        private void Menu1_Activated(object sender, EventArgs e)
        {
            ListGames();
        }

        /// <summary>
        /// Same reload as Menu1_Activated.
        /// </summary>
        private void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            ListGames();
        }
    }
}
