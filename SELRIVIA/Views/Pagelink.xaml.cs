/*
 * Shows a given link in an embedded web view, titling the page by the league code in App._AppLiga.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Pagelink : ContentPage
    {
        public Pagelink(String _LinkData)
        {
            // Must run first, since it creates navegador, which is used at the end.
            InitializeComponent();

            // A code other than these five leaves the title unchanged here.
            if (App._AppLiga == "BSA")
            {
                Title = "MEU BRASILEIRÃO - SERIE A";
            }
            if (App._AppLiga == "BSB")
            {
                Title = "MEU BRASILEIRÃO - SERIE B";
            }
            if (App._AppLiga == "CHI")
            {
                Title = "CHINA SUPER LEAGUE";
            }
            if (App._AppLiga == "MLS")
            {
                Title = "MAJOR LEAGUE SOCCER";
            }
            if (App._AppLiga == "PPL")
            {
                Title = "PRIMEIRA LIGA";
            }

       
            // The string converts implicitly to a URL web source, so the view loads _LinkData.
            navegador.Source = _LinkData;
        }

        private void PagOnNavigating(object sender, WebNavigatingEventArgs e)
        {
        }

        private void PagOnNavigated(object sender, WebNavigatedEventArgs e)
        {
        }

    }
}
