/*
 * View model for the account screen. It exposes one command per menu entry. Three of them open
 * legal pages in the in-app web view by passing a (title, URL) tuple to WebPageViewModel, and two
 * navigate by view model name to the loyalty program and contact pages. Each command logs its own
 * labelled exception instead of throwing.
 */
using System;
using Xamarin.Forms;
using Xamarin.Essentials;


namespace _melleTix.MobileApp.ViewModels
{
    class YourAccountViewModel:BaseViewModel
    {
        public Command NavigateCommandTermsAndConditions { get; private set; }
        public Command NavigateCommandDonotSellInfo { get; private set; }
        public Command NavigateCommandPrivacyPolicy { get; private set; }
        public Command NavigateAboutLoyaltyCommand { get; private set; }
        public Command NavigateContactUsCommand { get; private set; }
        /// <summary>
        /// Only the title and title bar are set here; back button and tab bar visibility are left
        /// at BaseViewModel's values.
        /// </summary>
        public YourAccountViewModel()
        {
            this.Title = "Your account";
            this.TitleBarVisible = true;
            NavigateCommandTermsAndConditions = new Command(NavigateCommandTermsAndConditionsAction);
            NavigateCommandDonotSellInfo = new Command(NavigateCommandDonotSellInfoAction);
            NavigateCommandPrivacyPolicy = new Command(NavigateCommandPrivacyPolicyAction);
            NavigateAboutLoyaltyCommand = new Command(NavigateAboutLoyaltyAction);
            NavigateContactUsCommand = new Command(NavigateContactUsAction);
        }

        /// <summary>
        /// The tuple order matters: Item1 becomes the page title and Item2 the address. Both are
        /// unpacked by WebPageViewModel.Initialize.
        /// </summary>
        async void NavigateCommandTermsAndConditionsAction(object obj)
        {
            try
            {
                await PageNavigator.NavigateTo<Tuple<string, string>>("WebPageViewModel", new Tuple<string, string>("Terms & Conditions", " https://shop.example/mobileapp/legal-stuff/terms-use"), false);
            }
            catch (Exception e)
            {
                AnalyticsHelper.LogException("Terms and Conditions Link Navigation", e);
            }
        }
        /// <summary>
        /// Uses the same WebPageViewModel route as the other legal links; only the title, URL and
        /// log label differ.
        /// </summary>
        async void NavigateCommandDonotSellInfoAction(object obj)
        {
            try
            {
                await PageNavigator.NavigateTo<Tuple<string, string>>("WebPageViewModel", new Tuple<string, string>("Do Not Sell My Info", "https://privacyportal.onetrust.com/webform/YOUR_TENANT_ID/YOUR_FORM_ID"), false);
            }
           catch (Exception e)
            {
                AnalyticsHelper.LogException("Donot Sell My Info Link Navigation", e);
            }
           }

        /// <summary>
        /// A failed navigation is logged with a label naming this link, so crash reports show which
        /// menu entry failed.
        /// </summary>
        async void NavigateCommandPrivacyPolicyAction(object obj)
        {
            try
            {
                await PageNavigator.NavigateTo<Tuple<string, string>>("WebPageViewModel", new Tuple<string, string>("Privacy Policy", " https://shop.example/mobileapp/legal-stuff/privacy-policy"), false);
            }
            catch (Exception e)
            {
                AnalyticsHelper.LogException("Privacy Policy Link Navigation", e);
            }
        }
        /// <summary>
        /// The name maps in PageLocator to AboutTheLoyaltyProgramPage.
        /// </summary>
        async void NavigateAboutLoyaltyAction(object obj)
        {
            try
            {
                await PageNavigator.NavigateTo("AboutLoyaltyProgramViewModel");
            }
            catch (Exception e)
            {
                AnalyticsHelper.LogException("About Loyalty Program Navigation", e);
            }
        }

        /// <summary>
        /// The name maps in PageLocator to ContactUsPage.
        /// </summary>
        async void NavigateContactUsAction(object obj)
        {
            try
            {
                await PageNavigator.NavigateTo("ContactUsViewModel");
            }
            catch(Exception e)
            {
                AnalyticsHelper.LogException("Contact Us Navigation", e);
            }
        }
    }
}
