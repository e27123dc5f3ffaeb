/*
 * UI-level tests that launch the app through TestApp helpers, drive view-model commands and check
 * notifications, the digital wallet and the coupon detail popup against the coupons in TestData.
 * Commands finish asynchronously, so results are polled with Eventually instead of being asserted
 * right away. Popups are inspected through PopupNavigation's stack, and every popup a test opens
 * is closed before the test ends.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using _melleTix.MobileApp.ViewModels;
using _melleTix.MobileApp.Views;
using MobileApp.Core;
using MobileApp.Core.DataLayer.Repository;
using MobileApp.Core.Models;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using static AppTests.TestApp;

namespace AppTests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, and these share the app, the popup
    /// stack and BusinessFacade.Instance.
    /// </summary>
    [Collection("app")]
    public class WalletTests
    {
        /// <summary>
        /// Last() throws on an empty stack, so read this only after waiting for a popup to appear.
        /// </summary>
        static LoyaltyDetailViewModel Popup => (LoyaltyDetailViewModel)PopupNavigation.Instance.PopupStack.Last().BindingContext;

        [Fact]
        public async Task NotificationsListGeneralAndValidCouponOnes()
        {
            var home = (HomePageViewModel)(await LaunchHome()).BindingContext;
            await Tap(home.ShowNotificationCommand);
            var notifications = await WaitForPage<NotificationsViewModel>();
            await Eventually(() => notifications.NotificationItems != null);
            // Notification 403 refers to coupon 399, which is absent from the data, so only 401
            // and the general 402 are expected. The ids are sorted because their order is not part
            // of the check.
            Assert.Equal(new[] { 401, 402 }, notifications.NotificationItems.Select(item => item.NotificationId).OrderBy(id => id));

            await Tap(notifications.ShowNotificationDetailCommand, notifications.NotificationItems.Single(item => item.NotificationId == 401));
            await Eventually(() => PopupNavigation.Instance.PopupStack.Count == 1);
            Assert.Equal("CODE301", Popup.LoyaltyCode);
            await Tap(Popup.closepopup);
            await Eventually(() => PopupNavigation.Instance.PopupStack.Count == 0);

            // A notification with no coupon but with a link opens a web page titled with the
            // notification's name.
            await Tap(notifications.ShowNotificationDetailCommand, notifications.NotificationItems.Single(item => item.NotificationId == 402));
            var web = await WaitForPage<WebPageViewModel>();
            Assert.Equal(("Store news", "https://shop.example/news"), (web.Title, web.Link.ToString()));
        }

        [Fact]
        public async Task WalletListsValidCouponsAndReloadsAfterTheDetail()
        {
            var home = (HomePageViewModel)(await LaunchHome()).BindingContext;
            var wallet = await TapTab<DigitalWalletViewModel>(home.DigitalWalletCommand);
            await Eventually(() => wallet.LoyaltyItems?.Count == 4);
            // The wallet must already be sorted by expiry: FREE COFFEE (1 day), FIVE OFF (3), TEN
            // OFF (5), BOGO (10).
            Assert.Equal(wallet.LoyaltyItems.OrderBy(coupon => coupon.ExpiryDate), wallet.LoyaltyItems);

            // A coupon gone from the wallet since the list was shown fails to open, and the others still open.
            var errors = Microsoft.AppCenter.Crashes.Crashes.Errors.Length;
            await Tap(wallet.ShowDetailCommand, new LoyaltyInfo { CouponId = 396 });
            // The failure is recorded as an error, not thrown into the test. Counting from the
            // earlier total keeps older errors from matching.
            await Eventually(() => ErrorsSince(errors).Contains("Loyalty Detail Popup: InvalidOperationException"));

            var list = wallet.LoyaltyItems;
            var page = (DigitalWalletPage)await OnMain(() => CurrentPage);
            // The tap goes through the CollectionView selection rather than the command.
            await TapItem(page.FindByName<CollectionView>("LoyaltyList"), list[0]);
            await Eventually(() => PopupNavigation.Instance.PopupStack.Count == 1);
            Assert.Equal(list[0].LoyaltyCode, Popup.LoyaltyCode);
            await Tap(Popup.closepopup);
            // A different list instance with the same four items shows that the wallet reloaded
            // after the popup closed.
            await Eventually(() => wallet.LoyaltyItems != list && wallet.LoyaltyItems.Count == 4);
        }

        [Fact]
        public async Task ActivatingACouponShowsItsCodeWithACountdown()
        {
            await LaunchHome();
            // Coupon 304 is FIVE OFF, with a 00:30:00 activation window.
            var coupon = (await BusinessFacade.Instance.GetLoyaltyInfoAsync()).Single(item => item.CouponId == 304);
            BusinessFacade.Instance.SelectLoyalty(coupon);
            await OnMain(() => PopupNavigation.Instance.PushAsync(new LoyaltyDetailPage()));
            var detail = Popup;
            Assert.True(detail.ActivateVisible);
            Assert.False(detail.QRCodeVisible);

            var alerts = StandInScreen.Alerts.Length;
            await Tap(detail.ActivateCommand);
            await Eventually(() => detail.QRCodeVisible);
            // The 00:30:00 window is worded as "00 hours 30 minutes".
            Assert.Equal(new[] { "Activate Coupon ?: Once activated, coupon will expire in 00 hours 30 minutes" }, AlertsSince(alerts));
            Assert.Equal(LoyaltyStatus.Active, coupon.Status);
            // Activation sets the expiry to now plus the window, which is between 29 and 30
            // minutes after this assertion runs.
            Assert.InRange(coupon.ExpiryDate, DateTime.Now.AddMinutes(29), DateTime.Now.AddMinutes(30));
            Assert.Equal(LoyaltyStatus.Active, (await new LoyaltyRepository().GetByIDAsync(304)).Status);
            await Eventually(() => detail.Activationtime.StartsWith("00:29:"));
            await Tap(detail.closepopup);

            // Its ExpiryDate is five minutes in the past, so the popup must not offer activation.
            BusinessFacade.Instance.SelectLoyalty(new LoyaltyInfo { CouponId = 397, CouponName = "PAST", ActivationTime = "00:15:00", ExpiryDate = DateTime.Now.AddMinutes(-5) });
            await OnMain(() => PopupNavigation.Instance.PushAsync(new LoyaltyDetailPage()));
            Assert.False(Popup.ActivateVisible);
            await Tap(Popup.closepopup);
        }
    }
}
