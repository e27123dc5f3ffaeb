/*
 * Code-behind for a XAML page whose constructor only builds the compiled markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;

namespace _melleTix.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUsPage : BasePage
    {
        public ContactUsPage()
        {
            // Loads the XAML-defined view; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
