using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELRIVIA.Views
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    public partial class OurGames : ContentPage
    {
        /// <summary>
        /// Page built from its compiled XAML layout; code-behind adds no logic beyond construction.
        /// </summary>
        public OurGames()
        {
            // Must run first so named elements from the layout exist before use.
            InitializeComponent();
        }
    }
}
