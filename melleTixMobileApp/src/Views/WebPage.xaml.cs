/*
 * Xamarin.Forms page, derived from BasePage, whose constructor only loads its compiled XAML
 * layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace _melleTix.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebPage : BasePage
    {
        public WebPage()
        {
            // Creates the controls declared in XAML; they are unset before this call.
            InitializeComponent();
        }
    }
}
