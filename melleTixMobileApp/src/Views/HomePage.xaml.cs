/*
 * Wires the home page to its XAML: takes the view model from the binding context, sets the item
 * templates for the rewards and weekly deals lists and the content of two FAQ sections, and passes
 * appearing events to the view model.
 */
using _melleTix.MobileApp.ViewModels;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace _melleTix.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : BasePage
    {
        HomePageViewModel viewModel;
        public HomePage()
        {
            InitializeComponent();
            // The as cast leaves viewModel null unless the XAML binds a HomePageViewModel, and
            // OnAppearing relies on it being set.
            viewModel = BindingContext as HomePageViewModel;
            // DataTemplate calls LoadDataTemplate once for each item it creates, and the page
            // itself is handed over in parentValues.
            Rewards.ItemTemplate = new DataTemplate(new RewardsTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
            WeeklyDealsList.ItemTemplate = CreateWeeklyDealsItemTemplate();
            ContactSupportFaq.Content = CreateContactSupportTemplate();
            PrivacyPolicyFaq.Content = CreatePrivacyPolicyTemplate();
        }

        void OnAppearing(object sender, System.EventArgs e)
        {
            viewModel.ProgressBarOnAppearing();
        }

        /// <summary>
        /// Builds a rewards card; the card's bindings look names up in these elements.
        /// </summary>
        private sealed partial class RewardsTemplate
        {
            internal object[] parentValues;
        }
    }
}
