using System;
using System.Linq;
using System.Threading.Tasks;
using _melleTix.MobileApp.ViewModels;
using _melleTix.MobileApp.Views;
using MobileApp.Core;
using MobileApp.Core.DataLayer.Repository;
using MobileApp.Core.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using static AppTests.TestApp;

namespace AppTests
{
    [Collection("app")]
    public class HomeTests
    {
        [Fact]
        public async Task HomeFillsFromTheWebApi()
        {
            var coupons = new LoyaltyRepository();
            // A coupon that expired a minute ago is stored before launch; the check after launch
            // shows that start-up clears expired coupons.
            await coupons.InsertOrUpdateAsync(new LoyaltyInfo { CouponId = 398, CouponName = "OLD", ExpiryDate = DateTime.Now.AddMinutes(-1) });

            var home = (HomePageViewModel)(await LaunchHome()).BindingContext;

            Assert.Empty(await coupons.QueryWithSqlAsync("select * from LoyaltyInfo where CouponId = ?", 398));
            await Eventually(() => home.RewardsList.Count == 4);
            // The rewards must come ordered by expiry date, earliest first.
            Assert.Equal(home.RewardsList.OrderBy(coupon => coupon.ExpiryDate).Select(coupon => coupon.CouponId), home.RewardsList.Select(coupon => coupon.CouponId));
            Assert.True(home.RewardVisible);
            Assert.Equal(new long[] { 501, 502, 503 }, home.WeeklyDealsList.Select(deal => deal.WeeklyDealsId));
            Assert.Equal(new long[] { 601, 602, 603 }, home.SeasonalDealsList.Select(deal => deal.SeasonalId));
            Assert.Equal("Save big this season", home.Seasonalsavings);
            Assert.Equal("https://images.example/s603.jpg", home.HomeImage);
            Assert.True(home.NewNotificationPresent);
            Assert.Equal(4, (await BusinessFacade.Instance.CustomerManager.GetStoresAsync()).Count);
            // Notifications 401 to 403 from the API must be saved to the local table.
            Assert.Equal(3, (await new NotificationRepository().GetAllAsync()).Count(item => item.NotificationId > 400 && item.NotificationId < 404));
        }

        [Fact]
        public async Task AFailingDealsFetchIsReportedNotACrash()
        {
            var errors = Microsoft.AppCenter.Crashes.Crashes.Errors.Length;
            // A deal whose ID is not a number goes first in the API's list, so the first weekly
            // page cannot be read. Removing it in finally restores the seven deals that other
            // tests expect.
            Api.WeeklyDeals.Insert(0, new System.Text.Json.Nodes.JsonObject { ["weeklyDealsId"] = "not a number" });
            try
            {
                await Launch();
                // The failure must reach the crash log under the HomePage fill prefix instead of
                // ending the app.
                await Eventually(() => ErrorsSince(errors).Any(error => error.StartsWith("HomePage fill: ")));
            }
            finally
            {
                Api.WeeklyDeals.RemoveAt(0);
            }
        }

        [Fact]
        public async Task LoadMoreAppendsPagesUntilOneIsEmpty()
        {
            var home = (HomePageViewModel)(await LaunchHome()).BindingContext;

            // The first fill gives 501 to 503, one tap makes six, and the next adds only 507,
            // making seven, after which the threshold is 1. A further tap finds an empty page and
            // sets the threshold to -1, which stops loading.
            await Tap(home.LoadMoreWeeklyDealsCommand);
            await Eventually(() => home.WeeklyDealsList.Count == 6 && !home.IsBusy);
            await Tap(home.LoadMoreWeeklyDealsCommand);
            await Eventually(() => home.WeeklyDealsList.Count == 7 && !home.IsBusy);
            Assert.Equal(1, home.ItemTresholdWeekly);
            await Tap(home.LoadMoreWeeklyDealsCommand);
            await Eventually(() => home.ItemTresholdWeekly == -1);
            Assert.Equal(Enumerable.Range(501, 7), home.WeeklyDealsList.Select(deal => (int)deal.WeeklyDealsId));

            // Seasonal deals follow the same rule: four after one tap, then an empty page sets -1
            // with the count still at four.
            await Tap(home.LoadMoreSeasonalDealsCommand);
            await Eventually(() => home.SeasonalDealsList.Count == 4 && !home.IsBusy);
            await Tap(home.LoadMoreSeasonalDealsCommand);
            await Eventually(() => home.ItemTresholdSeasonal == -1);
            Assert.Equal(4, home.SeasonalDealsList.Count);
        }

        [Fact]
        public async Task OfflineWeeklyDealsComeFromTheCache()
        {
            await Launch();
            // Fetching offsets 0, 3 and 6 online caches all seven deals. Offline, offset 0 must
            // then return all seven from the cache, in any order.
            foreach (var offset in new[] { 0, 3, 6 })
                await BusinessFacade.Instance.GetWeeklyDealsAsync(offset);
            StandInDevice.NetworkAccess = NetworkAccess.None;
            try
            {
                var deals = await BusinessFacade.Instance.GetWeeklyDealsAsync(0);
                Assert.Equal(Enumerable.Range(501, 7), deals.Select(deal => (int)deal.WeeklyDealsId).OrderBy(id => id));
            }
            finally
            {
                StandInDevice.NetworkAccess = NetworkAccess.Internet;
            }
        }

        [Fact]
        public async Task HomeTapsOpenTheirPages()
        {
            var page = (HomePage)await LaunchHome();
            var home = (HomePageViewModel)page.BindingContext;

            var deal = home.WeeklyDealsList[1];
            await TapItem(page.FindByName<CollectionView>("WeeklyDealsList"), deal);
            var web = await WaitForPage<WebPageViewModel>();
            Assert.Equal(("Dreamy Deals", deal.Link), (web.Title, web.Link));
            await Back();

            // The seasonal command opens the link of the last listed seasonal deal.
            await Tap(home.NavigateCommandForSeasonalDeals);
            web = await WaitForPage<WebPageViewModel>();
            Assert.Equal(home.SeasonalDealsList.Last().Link, web.Link);
            await Back();

            await TapItem(page.FindByName<CollectionView>("SeasonalDeals"), home.SeasonalDealsList[0]);
            web = await WaitForPage<WebPageViewModel>();
            Assert.Equal(home.SeasonalDealsList[0].Link, web.Link);
            await Back();

            await TapItem(page.FindByName<CollectionView>("Rewards"), home.RewardsList[0]);
            await WaitForPage<DigitalWalletViewModel>();
            await Back();

            await Tap(home.ShowNotificationCommand);
            await WaitForPage<NotificationsViewModel>();
            await Back();

            await Tap(home.SendMessageCommand);
            await WaitForPage<ContactUsViewModel>();
            await Back();

            await OnMain(() => TapSpan(page.FindByName<ContentView>("PrivacyPolicyFaq")));
            web = await WaitForPage<WebPageViewModel>();
            Assert.Equal("https://shop.example/legal-stuff/privacy-policy", web.Link.ToString());
            await Back();

            // Contact support hands a tel: address to the device instead of opening a page, so it
            // appears in the device's opened list.
            var opened = StandInDevice.Opened.Length;
            await OnMain(() => TapSpan(page.FindByName<ContentView>("ContactSupportFaq")));
            Assert.Equal(new[] { "tel:555-010-0199" }, OpenedSince(opened));
        }

        /// <summary>
        /// Expects a ContentView holding a Grid with a Label first. Single throws unless exactly
        /// one span has a gesture recognizer, and that span's command runs as a tap would. Callers
        /// run it on the main thread.
        /// </summary>
        static void TapSpan(ContentView answer)
        {
            var label = (Label)((Grid)answer.Content).Children[0];
            var tap = (TapGestureRecognizer)label.FormattedText.Spans.Single(span => span.GestureRecognizers.Count > 0).GestureRecognizers[0];
            tap.Command.Execute(tap.CommandParameter);
        }
    }
}
