/*
 * Code-behind page whose appearing handler asks its DigitalWalletViewModel binding context to load
 * loyalty info.
 */
using _melleTix.MobileApp.ViewModels;
using FFImageLoading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace _melleTix.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DigitalWalletPage : BasePage
    {
        public DigitalWalletPage()
        {
            InitializeComponent();
        }

        void BasePage_Appearing(object sender, System.EventArgs e)
        {
            // BindingContext must already be a DigitalWalletViewModel, since the as-cast otherwise
            // yields null before the call below.
            var ViewModel = (BindingContext as DigitalWalletViewModel);
            ViewModel.GetLoyaltyInfo();
        }
    }
}
