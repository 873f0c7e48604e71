/*
 * Builds the app's navigation shell, then relabels its menu items for the chosen app language and
 * shows two extra items for one league setting.
 */
using SELRIVIA.Services;
using SELRIVIA.Views;

using Xamarin.Forms;

namespace SELRIVIA
{
    public partial class AppShell : Xamarin.Forms.Shell
    {
        public AppShell()
        {
            // This must run first, because the POS fields are created from the markup here and are
            // null before it.
            InitializeComponent();

            // Registering the route lets the page be opened by name, as in
            // GoToAsync(nameof(AboutPage)).
            Routing.RegisterRoute(nameof(AboutPage), typeof(AboutPage));

            // The checks are exact, case-sensitive string matches. PT renames only three items,
            // and any other language value keeps the markup titles.
            if(App._AppLang == "PT")
            {
                POS3.Title = "Clubes";
                POS4.Title = "Jornadas";
                POS6.Title = "Melhores Marcadores";

            }

            if (App._AppLang == "EN")
            {
                POS1.Title = "News";
                POS2.Title = "Predictions";
                POS3.Title = "Teams";
                POS4.Title = "Schedule";
                POS5.Title = "Tables";
                POS6.Title = "Top Scorers";
                POS8.Title = "Next Games";
                POS9.Title = "All Sports News";
                POS7.Title = "About The APP";
                POS10.Title = "Player Database";
                POS11.Title = "Other Leagues";


            }

            if (App._AppLang == "ES")
            {
                POS1.Title = "Noticias";
                POS2.Title = "Predicciones";
                POS3.Title = "Equipos";
                POS4.Title = "Calendario";
                POS5.Title = "Clasificación";
                POS6.Title = "Mejores goleadores";
                POS8.Title = "Próximos partidos";
                POS9.Title = "Todas las noticias deportivas";
                POS7.Title = "Acerca de la aplicación";
                POS10.Title = "Base de datos de jugadores";
                POS11.Title = "Otras ligas";
            }

            // POS20 and POS21 are only ever made visible here; for other leagues they keep their
            // markup setting.
            if(App._AppLiga == "MLS")
            {
                POS20.IsVisible = true;
                POS21.IsVisible = true;
            }
        }

    }
}
