/*
 * Checks the start-up path. With no launch marker the app opens on LetsGetStartedPage, and with
 * the marker it opens on the home page. The onboarding pages lead through the location prompt, or
 * past it, to the home page.
 */
using System.Threading.Tasks;
using _melleTix.MobileApp.ViewModels;
using _melleTix.MobileApp.Views;
using MobileApp.Core;
using Xamarin.Essentials;
using Xunit;
using static AppTests.TestApp;

namespace AppTests
{
    [Collection("app")]
    public class StartTests
    {
        [Fact]
        public async Task FirstLaunchShowsOnboardingAndLaterOnesHome()
        {
            Assert.IsType<LetsGetStartedPage>(await Launch(firstLaunch: true));
            Assert.IsType<HomePage>(await Launch());
            // OnStart handed the facade its settings provider: a call that writes a setting works.
            Assert.NotNull(await BusinessFacade.Instance.GetAllNotificationAsync());
            // The home page's progress overlay comes from the Android head.
            Assert.IsType<_melleTix.MobileApp.Droid.ProgressBarIndicator>(Xamarin.Forms.DependencyService.Get<_melleTix.MobileApp.Abstraction.IProgressBarIndicator>());
        }

        [Fact]
        public async Task OnboardingLeadsToHome()
        {
            var start = (LetsGetStartedViewModel)(await Launch(firstLaunch: true)).BindingContext;
            // The status is Unknown and the prompt will answer Granted, so the permission check
            // must ask, and the status becomes Granted.
            StandInDevice.LocationPermission = PermissionStatus.Unknown;
            StandInDevice.PermissionAnswer = PermissionStatus.Granted;
            await Tap(start.NavigateCommand);
            var location = await WaitForPage<ShareYourLocationViewModel>();

            await Tap(location.PermissionCheckCommand);
            await WaitForPage<TakeMeToDealsViewModel>();
            Assert.Equal(PermissionStatus.Granted, StandInDevice.LocationPermission);

            // Granted already: no prompt, and one page on.
            await OnMain(() => _melleTix.MobileApp.App.ViewModelNavigator.NavigateBack());
            await WaitForPage<ShareYourLocationViewModel>();
            var depth = await OnMain(() => StackDepth);
            // The prompt would now answer Denied. Since permission is already granted, the check
            // must not ask: it keeps Granted and pushes exactly one page. The pause gives any
            // second push time to show.
            StandInDevice.PermissionAnswer = PermissionStatus.Denied;
            await Tap(location.PermissionCheckCommand);
            await WaitForPage<TakeMeToDealsViewModel>();
            await Task.Delay(500);
            StandInDevice.PermissionAnswer = PermissionStatus.Granted;
            Assert.Equal((PermissionStatus.Granted, depth + 1, true), (StandInDevice.LocationPermission, await OnMain(() => StackDepth), await OnMain(() => CurrentPage is TakeMeToDeals)));

            await OnMain(() => _melleTix.MobileApp.App.ViewModelNavigator.NavigateBack());
            await WaitForPage<ShareYourLocationViewModel>();
            // Not now skips the prompt and still moves on to the deals page.
            await Tap(location.NotNowClickCommand);
            var deals = await WaitForPage<TakeMeToDealsViewModel>();

            // This command finishes onboarding on the home page.
            await Tap(deals.TakeMeToDeals);
            await WaitForPage<HomePageViewModel>();
        }
    }
}
