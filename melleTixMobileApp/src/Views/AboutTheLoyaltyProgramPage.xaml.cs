/*
 * Code-behind for a compiled XAML page whose only work is loading its markup.
 */
using _melleTix.MobileApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace _melleTix.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutTheLoyaltyProgramPage : BasePage
    {
        public AboutTheLoyaltyProgramPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
