/*
 * Turns a view model name into a new instance of its page, so navigation code can refer to screens
 * by view model name strings.
 */
using _melleTix.MobileApp.Views;
using Xamarin.Forms;

namespace _melleTix.MobileApp.Helpers
{
    public class PageLocator
    {
        /// <summary>
        /// Each call builds a new page instance. The comparison is exact and case-sensitive, so
        /// "homePageViewModel" does not match. Any name not listed, including null, falls through
        /// to a new HomePage, so the method never returns null.
        /// </summary>
        public Page GetPageForViewModel(string viewModelName)
        {
  
            if (viewModelName == "LoyaltyDetailViewModel")
                return new LoyaltyDetailPage();
            else if (viewModelName == "DigitalWalletViewModel")
                return new DigitalWalletPage();
            else if (viewModelName == "FindAStoreViewModel")
                return new FindAStorePage();
            else if (viewModelName == "ContactUsViewModel")
                return new ContactUsPage();
            else if (viewModelName == "NotificationsViewModel")
                return new NotificationsPage();
            else if (viewModelName == "ShareYourLocationViewModel")
                return new ShareYourLocationPage();
            else if (viewModelName == "TakeMeToDealsViewModel")
                return new TakeMeToDeals();
            else if (viewModelName == "HomePageViewModel")
                return new HomePage();
            else if (viewModelName == "YourAccountViewModel")
                return new YourAccountPage();
            else if (viewModelName == "AboutLoyaltyProgramViewModel")
                return new AboutTheLoyaltyProgramPage();
            else if (viewModelName == "WebPageViewModel")
                return new WebPage();
            else
                return new HomePage();
        }
    }
}
