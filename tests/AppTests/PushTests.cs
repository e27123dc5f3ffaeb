using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using _melleTix.MobileApp.ViewModels;
using Plugin.AzurePushNotification;
using Xunit;
using static AppTests.TestApp;

namespace AppTests
{
    [Collection("app")]
    public class PushTests
    {
        /// <summary>
        /// Returns the device IDs that the API holds for the given token.
        /// </summary>
        static string[] Registered(string token) =>
            Api.Devices.Where(device => (string)device["pushNotificationToken"] == token).Select(device => (string)device["_99deviceUniqueId"]).ToArray();

        [Fact]
        public async Task ATokenRegistersTheDeviceOnceAndANotificationRaisesTheBadge()
        {
            var home = (HomePageViewModel)(await LaunchHome()).BindingContext;
            // The facade drops a token that comes while it is busy: let the launch's own finish.
            await Task.Delay(500);
            await Eventually(() => !MobileApp.Core.BusinessFacade.Instance.IsBusy);
            var issued = Api.IssuedIds.Count;
            await OnMain(() => CrossAzurePushNotification.Current.DeliverToken("first-token"));
            await Eventually(() => Registered("first-token").Length == 1);
            Assert.Contains(Registered("first-token")[0], Api.IssuedIds);
            await Eventually(() => !MobileApp.Core.BusinessFacade.Instance.IsBusy);

            await OnMain(() => CrossAzurePushNotification.Current.DeliverToken("second-token"));
            await Eventually(() => Registered("second-token").Length == 1);
            Assert.Equal(Registered("first-token"), Registered("second-token"));
            Assert.Equal(issued, Api.IssuedIds.Count);
            Assert.Single(Registered("first-token"));

            await Tap(home.ShowNotificationCommand);
            await WaitForPage<NotificationsViewModel>();
            await Back();
            // Opening the notifications page cleared the badge, so the next delivery shows that it
            // raises the badge again.
            await Eventually(() => !home.NewNotificationPresent);
            await OnMain(() => CrossAzurePushNotification.Current.DeliverNotification(new Dictionary<string, object> { ["body"] = "New deals" }));
            await Eventually(() => home.NewNotificationPresent);
        }
    }
}
