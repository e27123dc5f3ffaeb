/*
 * Code-behind for a Xamarin.Forms content page whose layout comes from XAML compiled at build
 * time.
 */
using _melleTix.MobileApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace _melleTix.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShareYourLocationPage : ContentPage
    {
        public ShareYourLocationPage()
        {
            // Builds the controls declared in the XAML; without it the page shows nothing.
            InitializeComponent();
        }
    }
}
