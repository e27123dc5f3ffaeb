/*
 * Starts the Xamarin.Forms app with a first-launch page or the home page as the root of a single
 * navigation stack, and also acts as the navigation service for view models through a static
 * reference. On start it launches App Center analytics and crash reporting and passes
 * configuration to the business facade. Each navigation call gets a page for a view-model name
 * from the page locator and pushes it onto the stack captured in the constructor. The tab-style
 * variants then remove older pages from the bottom of the stack once the push has finished.
 */
using _melleTix.MobileApp.Abstraction;
using _melleTix.MobileApp.Helpers;
using _melleTix.MobileApp.ViewModels;
using _melleTix.MobileApp.Views;
using MobileApp.Core;
using MobileApp.Core.Datalayer.Abstraction;
using MobileApp.Core.DataLayer;
using MobileApp.Core.DataLayer.Repository;
using MobileApp.Core.Helpers.Abstraction;
using MobileApp.Core.Models;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Rg.Plugins.Popup.Services;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace _melleTix.MobileApp
{
    public partial class App : Application, INavigationService
    {
        private PageLocator pageLocator;
        private INavigation navigator;

        public static INavigationService ViewModelNavigator { get; private set; }
        private static PlatformHelper helper;
        public App()
        {
            InitializeComponent();
            // VersionTracking reports true only on the first launch after install, so that launch
            // starts on the onboarding page.
            bool IsFirstTime = VersionTracking.IsFirstLaunchEver;
            if (IsFirstTime == true)
            {
                MainPage = new NavigationPage(new LetsGetStartedPage());
            }
            else
            {
                MainPage = new NavigationPage(new HomePage());
            }
            // Every later push and pop goes through this stack, which belongs to the
            // NavigationPage created just above.
            navigator = MainPage.Navigation;
            // Exposes this instance statically so view models can navigate without holding a
            // reference to the App.
            ViewModelNavigator = this;

            pageLocator = new PageLocator();
        }


        protected override void OnStart()
        {
            helper = new PlatformHelper();
            AppCenter.Start("android={ANDROID_APPCENTER_SECRET};" +
                        "ios={IOS_APPCENTER_SECRET};",
                        typeof(Analytics), typeof(Crashes));


            AppConfigurationRepository appConfigurationRepository = new AppConfigurationRepository();
            AppConfigurationProvider appConfigurationProvider = new AppConfigurationProvider(appConfigurationRepository);
            // The configuration provider reads through the repository built above, and the facade
            // gets it together with the platform helper created in this method.
            BusinessFacade.Instance.Initialize(appConfigurationProvider, helper);
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }

        public Task NavigateTo(string viewModelName)
        {
            return this.navigator.PushAsync(pageLocator.GetPageForViewModel(viewModelName));
        }

        public Task NavigateTo(string viewModelName, bool tabNavigation = false)
        {
            // ContinueWith may run off the UI thread, so any change to the stack is sent back to
            // the main thread.
            return this.navigator.PushAsync(pageLocator.GetPageForViewModel(viewModelName)).ContinueWith((task) =>
            {
                if (tabNavigation)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Removes every page below the one just pushed. For example, with three
                        // pages after the push, the count is 2, so index 0 is removed twice and
                        // only the new page remains.
                        int pagesToRemove = navigator.NavigationStack.Count - 1;
                        for (int i = 0; i < pagesToRemove; i++)
                        {
                            this.navigator.RemovePage(this.navigator.NavigationStack[0]);
                        }

                    });
                }
            });
        }


        public Task NavigateTo<T>(string viewModelName, T parameter, bool tabNavigation = false)
        {
            var page = pageLocator.GetPageForViewModel(viewModelName);
            // The page's binding context must be a BaseViewModel; otherwise the cast gives null
            // and Initialize throws.
            var viewModel = page.BindingContext as BaseViewModel;

            // The parameter is passed to the view model before the push, so its data is ready when
            // the page appears.
            viewModel.Initialize(parameter);
            return this.navigator.PushAsync(page).ContinueWith((task) =>
            {
                if (tabNavigation)
                {
                    // Unlike the overload without a parameter, this removes only the single bottom
                    // page.
                    Device.BeginInvokeOnMainThread(() => this.navigator.RemovePage(this.navigator.NavigationStack[0]));
                }
            });
        }


        public Task NavigateBack()
        {
            return this.navigator.PopAsync();
        }

        public Task NavigateToHome()
        {
            return this.navigator.PopToRootAsync();
        }
    }
}
