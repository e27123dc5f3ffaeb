/*
 * Backs a start screen whose NavigateCommand opens the page registered as
 * ShareYourLocationViewModel.
 */
using System;
using Xamarin.Forms;

namespace _melleTix.MobileApp.ViewModels
{
    public class LetsGetStartedViewModel : BaseViewModel
    {
        public Command NavigateCommand { get; private set; }
        public LetsGetStartedViewModel()
        {
            NavigateCommand = new Command(NavigateAction);
        }

        private async void NavigateAction(object obj)
        {
            try
            {
                // Navigation failures are logged to analytics and not rethrown, because an async
                // void handler has no caller to catch them.
                await PageNavigator.NavigateTo("ShareYourLocationViewModel");
            }
            catch (Exception e)
            {
                AnalyticsHelper.LogException("Lets Get Strated Navigation", e);
            }
        }
    }
}
