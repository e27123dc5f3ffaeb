/*
 * Code-behind for a Xamarin.Forms page that only loads its compiled XAML layout.
 */
using _melleTix.MobileApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace _melleTix.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LetsGetStartedPage : ContentPage
    {
        public LetsGetStartedPage()
        {
            // Builds the XAML-declared controls; they stay null until this runs.
            InitializeComponent();

        }
    }
}
