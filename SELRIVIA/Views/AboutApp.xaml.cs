/*
 * Shows the app's info text. The constructor starts an async download for the league and language
 * held in App's statics, and the page fills its label or shows an alert when the answer arrives.
 * The busy flag and the spinner stay on for the whole request and are cleared in finally.
 */
using System;
using SELRIVIA.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutApp : ContentPage
    {
        public AboutApp()
        {
            InitializeComponent();
            // LoadAppInfo is async void, so the constructor returns before the download ends, and
            // its exceptions are caught inside it rather than by the caller.
            LoadAppInfo(App._AppLiga, App._AppLang);
        }

        /// <summary>
        /// Downloads the app's info text for the league and language and shows it. An answer with
        /// HasError, an empty text or a failure is reported with an alert.
        /// </summary>
        private async void LoadAppInfo(string _Liga, string _Lang)
        {
            IsBusy = true;
            ActivityIndicatorInfo.IsRunning = true;
            try
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    var Url = @"https://webservice1.example/api/Content/GetAppInfo?_Entidade=" + _Liga + "&_Lang=" + _Lang + "&_Credencials=YOUR_CREDENTIALS";
                    // App.fUrl sends this path and query to the SELRIVIA_WEBSERVICE server when
                    // that is set.
                    var content = await client.GetStringAsync(App.fUrl(Url));
                    cEntityAppInfo downloadstart = JsonConvert.DeserializeObject<cEntityAppInfo>(content);
                    if (downloadstart.HasError)
                    {
                        await DisplayAlert("ATENTION", downloadstart.HasErrorMessage, "OK");
                    }
                    else if (string.IsNullOrEmpty(downloadstart.appinfo))
                    {
                        await DisplayAlert("ATENTION", "No Results", "OK");
                    }
                    else
                    {
                        _TextInfo.Text = downloadstart.appinfo;
                    }
                }
            }
            catch (Exception ex)
            {
                var _mensagem = ex.ToString();
                await DisplayAlert("ATENÇÃO", _mensagem, "OK");
            }
            finally
            {
                IsBusy = false;
                ActivityIndicatorInfo.IsRunning = false;
            }
        }
    }
}
