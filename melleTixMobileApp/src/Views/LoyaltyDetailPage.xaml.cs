/*
 * Popup page whose two event handlers pass work to its LoyaltyDetailViewModel binding context: one
 * refreshes the loyalty properties and the other cleans up the view model's timer.
 */
using System;
using _melleTix.MobileApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace _melleTix.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoyaltyDetailPage : PopupPage
    {
        public LoyaltyDetailPage()
        {
            // Builds the content declared in the page's XAML, which the class attribute compiles
            // ahead of time.
            InitializeComponent();
        }

        void BasePage_Appearing(object sender, EventArgs e)
        {
            (BindingContext as LoyaltyDetailViewModel).UpdateLoyaltyProperties();
        }

        void Page_Disappearing(object sender, EventArgs e)
        {
            (BindingContext as LoyaltyDetailViewModel).CleanTimer();
        }

    }
}
