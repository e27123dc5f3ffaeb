/*
 * Binds one command whose async void handler navigates to the home page. A navigation exception is
 * caught and logged, because one escaping an async void method could not be awaited or caught by
 * the caller.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace _melleTix.MobileApp.ViewModels
{
    /// <summary>
    /// Last onboarding step; its single command goes to the home page.
    /// </summary>
    class TakeMeToDealsViewModel : BaseViewModel
    {

        public Command TakeMeToDeals { get; private set; }

        public TakeMeToDealsViewModel()
        {
            TakeMeToDeals = new Command(NavigateAction);
        }

        async void NavigateAction(object obj)
        {
            try
            {
                await PageNavigator.NavigateTo("HomePageViewModel");
            }
            catch(Exception e)
            {
                AnalyticsHelper.LogException("Take me To Deals Navigation", e);
            }
           
        }
    }
}
