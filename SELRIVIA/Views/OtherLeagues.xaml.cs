/*
 * Lets the user pick a league and language pair: each button handler writes both choices into
 * static App fields, then awaits a confirmation alert.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherLeagues : ContentPage
    {
        public OtherLeagues()
        {
            InitializeComponent();
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            // Both values are assigned before the alert is awaited, so the new choice already
            // holds while the alert is still showing.
            App._AppLang = "PT";
            App._AppLiga = "PPL";
            await DisplayAlert("Done", "Primeira Liga and PT language Selected", "OK");
        }

        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            App._AppLang = "EN";
            App._AppLiga = "SAP";
            await DisplayAlert("Done", "Saudi Pro League and EN language Selected", "OK");
        }
    }
}
