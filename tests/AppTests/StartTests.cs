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
            // OnStart handed the facade its providers: a call that needs them works.
            Assert.NotNull(await BusinessFacade.Instance.GetLoyaltyInfoAsync());
        }
    }
}
