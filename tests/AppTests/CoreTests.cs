using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MobileApp.Core;
using MobileApp.Core.DataLayer;
using MobileApp.Core.DataLayer.Repository;
using MobileApp.Core.Models;
using Xunit;
using static AppTests.TestApp;

namespace AppTests
{
    /// <summary>
    /// The Core as a caller of the library uses it, and the rules that the screens rest on.
    /// </summary>
    [Collection("app")]
    public class CoreTests
    {
        static BusinessFacade Facade => BusinessFacade.Instance;

        [Fact]
        public async Task CallsThatNoScreenMakes()
        {
            await Launch();
            // Pages hold three items: offset 0 returns coupons 301 to 303, and offset 3 returns
            // only the fourth coupon, 304.
            Assert.Equal(new[] { 301, 302, 303 }, (await Facade.GetLoyaltyForToday(0)).Select(coupon => coupon.CouponId));
            Assert.Equal(new[] { 304 }, (await Facade.GetLoyaltyForToday(3)).Select(coupon => coupon.CouponId));
            Assert.Equal(203, (await Facade.StoreManager.GetNearbyStore(new GeoLocation { Latitude = 34.19, Longitude = -118.44 }))[0].FieldStoreNumber);
            Assert.All(await Facade.StoreManager.GetStoreAttribute(), store => Assert.Equal("Pharmacy", store.FieldStoreAttributes));

            // The counts are taken relative to the before value, so notifications from other tests
            // do not upset the check; RemoveNotification on the facade must delete the row that
            // the repository inserted.
            var notifications = new NotificationRepository();
            var today = new NotificationItem { NotificationId = 9701, NotificationMessage = "m", CreatedDate = DateTime.Today, CalcExpiryDate = DateTime.Now.AddDays(1) };
            var before = await notifications.NotificationForDate(DateTime.Now);
            await notifications.InsertOrUpdateAsync(today);
            Assert.Equal(before + 1, await notifications.NotificationForDate(DateTime.Now));
            await Facade.RemoveNotification(today);
            Assert.Equal(before, await notifications.NotificationForDate(DateTime.Now));
        }

        [Fact]
        public async Task PagedCallsOnlyFetchWholePages()
        {
            await Launch();
            // An offset that is not a multiple of three returns nothing. There are four seasonal
            // deals: offset 3 yields the fourth alone, yet offset 2 yields none rather than the
            // last two.
            Assert.Empty(await Facade.GetLoyaltyForToday(4));
            Assert.Empty(await Facade.GetWeeklyDealsAsync(4));
            Assert.Empty(await Facade.GetSeasonalDealsAsync(2));
            Assert.Single(await Facade.GetSeasonalDealsAsync(3));
        }

        [Fact]
        public async Task ExpiryIsStrictlyLaterForValidAndAtOrBeforeForDeletion()
        {
            // A coupon a minute from expiry: the app's own clearing of expired coupons leaves it alone.
            var moment = DateTime.Now.AddMinutes(1);
            // The coupon expires exactly at moment. GetValidLoyaltyAsync(moment) must leave it
            // out, because a valid coupon needs an expiry strictly later. One second earlier it is
            // listed. DeleteExpiredCoupon(moment) removes it, because deletion takes an expiry at
            // or before the time.
            var coupons = new LoyaltyRepository();
            await coupons.InsertOrUpdateAsync(new LoyaltyInfo { CouponId = 9301, CouponName = "EDGE", ExpiryDate = moment });
            Assert.DoesNotContain(await coupons.GetValidLoyaltyAsync(moment), coupon => coupon.CouponId == 9301);
            Assert.Contains(await coupons.GetValidLoyaltyAsync(moment.AddSeconds(-1)), coupon => coupon.CouponId == 9301);
            await coupons.DeleteExpiredCoupon(moment);
            // Raw SQL reads the table itself, so this shows the row is gone and not just filtered
            // out.
            Assert.Empty(await coupons.QueryWithSqlAsync("select * from LoyaltyInfo where CouponId = ?", 9301));

            moment = DateTime.Now.AddDays(-2);
            var weekly = new WeeklyDealsRepository();
            await weekly.InsertOrUpdateAsync(new WeeklyDeals { WeeklyDealsId = 9501, ExpiryDate = moment });
            Assert.DoesNotContain(await weekly.GetValidWeeklyDealsAsync(moment), deal => deal.WeeklyDealsId == 9501);
            Assert.Contains(await weekly.GetValidWeeklyDealsAsync(moment.AddSeconds(-1)), deal => deal.WeeklyDealsId == 9501);
            var seasonal = new SeasonalDealsRepository();
            await seasonal.InsertOrUpdateAsync(new SeasonalDeals { SeasonalId = 9601, ExpiryDate = moment });
            Assert.DoesNotContain(await seasonal.GetValidSeasonalDealsAsync(moment), deal => deal.SeasonalId == 9601);
            Assert.Contains(await seasonal.GetValidSeasonalDealsAsync(moment.AddSeconds(-1)), deal => deal.SeasonalId == 9601);
        }

        [Fact]
        public async Task DeleteNotificationRemovesThePastAndThoseOfExpiredCoupons()
        {
            // Expiry a minute from now: the app's own clearing of expired coupons leaves them alone.
            var moment = DateTime.Now.AddMinutes(1);
            var gone = new LoyaltyInfo { CouponId = 9302, CouponName = "GONE", ExpiryDate = moment.AddSeconds(-1) };
            var live = new LoyaltyInfo { CouponId = 9303, CouponName = "LIVE", ExpiryDate = moment.AddHours(1) };
            var coupons = new LoyaltyRepository();
            await coupons.InsertOrReplaceAllAsync(new[] { gone, live });
            var notifications = new NotificationRepository();
            NotificationItem Item(int id, int coupon, DateTime expiry) =>
                new NotificationItem { NotificationId = id, CouponRewardId = coupon, NotificationMessage = "m", CalcExpiryDate = expiry };
            // Judged against moment: 9801 has no coupon (0) and expired a second before, so it
            // goes. 9802 expires five hours on but belongs to the expired coupon 9302, so it goes
            // too. 9803 has no coupon and a later expiry, and 9804 belongs to the live coupon
            // 9303, so both stay.
            await notifications.InsertOrReplaceAllAsync(new[] { Item(9801, 0, moment.AddSeconds(-1)), Item(9802, 9302, moment.AddHours(5)), Item(9803, 0, moment.AddHours(5)), Item(9804, 9303, moment.AddHours(5)) });

            await notifications.DeleteNotification(moment);
            // GetAllAsync is awaited here, so the list is fixed before the coupons are deleted.
            // Only IDs above 9800 are kept, to ignore other notifications.
            var left = (await notifications.GetAllAsync()).Select(item => item.NotificationId).Where(id => id > 9800);
            // The coupons are deleted before the assertion, so a failure does not leave them
            // behind for later tests.
            await coupons.DeleteAsync(gone);
            await coupons.DeleteAsync(live);
            Assert.Equal(new[] { 9803, 9804 }, left.OrderBy(id => id));
        }

        [Fact]
        public async Task StoresInViewAreThoseInsideTheCornersInEitherOrder()
        {
            await Launch();
            // The box spans latitude 34.05 to 34.15 and longitude -118.25 to -118.15. Store 202
            // sits at 34.10, -118.20, inside it, and the test expects it alone.
            var user = new GeoLocation { Latitude = 34.0, Longitude = -118.0 };
            var center = new GeoLocation { Latitude = 34.10, Longitude = -118.20 };
            var northWest = new GeoLocation { Latitude = 34.15, Longitude = -118.25 };
            var southEast = new GeoLocation { Latitude = 34.05, Longitude = -118.15 };
            // Whichever corner is passed first, the query must give the same single store.
            foreach (var corners in new[] { (northWest, southEast), (southEast, northWest) })
            {
                var stores = await Facade.StoreManager.GetStoresInView(user, center, corners.Item1, corners.Item2);
                Assert.Equal(new long[] { 202 }, stores.Select(store => store.FieldStoreNumber));
            }
            // A device whose decimal separator is a comma sends the same coordinates (the culture
            // goes back when this test returns).
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            // Under de-DE the decimal separator is a comma, yet the result must still be store 202
            // alone.
            Assert.Equal(new long[] { 202 }, (await Facade.StoreManager.GetStoresInView(user, center, northWest, southEast)).Select(store => store.FieldStoreNumber));
        }

        [Theory]
        [InlineData("0900", "Opens At 9 AM")]
        [InlineData("0830", "Opens At 8.30 AM")]
        [InlineData("1130", "Opens At 11.30 AM")]
        [InlineData("1000", "Opens At 10 AM")]
        [InlineData(null, null)]
        public void OpeningTimeReadsTodaysHours(string opens, string text)
        {
            // Seven identical day entries make the result the same on any weekday. Each entry is
            // 0, the opening time, then 2100. For example, 0830 reads Opens At 8.30 AM, while 1000
            // drops the minutes and reads Opens At 10 AM. Null gives empty hours and a null text.
            var hours = opens == null ? "" : string.Join(";", Enumerable.Repeat("0," + opens + ",2100", 7));
            Assert.Equal(text, new Stores { FieldStoreHours = hours }.OpeningTime);
        }

        [Fact]
        public void CouponDateTextNamesTodayTomorrowOrTheDay()
        {
            // 23:00 today reads TODAY and midnight tomorrow reads TOMORROW. Any other date reads
            // as an upper-case month and the day without a leading zero. DateTime.MinValue gives
            // an empty string.
            Assert.Equal("TODAY", new LoyaltyInfo { ExpiryDate = DateTime.Today.AddHours(23) }.FormattedDate);
            Assert.Equal("TOMORROW", new LoyaltyInfo { ExpiryDate = DateTime.Today.AddDays(1) }.FormattedDate);
            Assert.Equal("MAR 7", new LoyaltyInfo { ExpiryDate = new DateTime(2031, 3, 7) }.FormattedDate);
            Assert.Equal("", new LoyaltyInfo { ExpiryDate = DateTime.MinValue }.FormattedDate);
        }

        [Fact]
        public async Task AFailedRequestGivesNothingRatherThanAnError()
        {
            // Nothing listens on port 1 of the loopback address, so the request fails, and the
            // call must return null rather than throw.
            Assert.Null(await new RestService().GetAsyncWithParameter<List<Stores>>("http://127.0.0.1:1/findastoreapi/stores/nearbi", new Dictionary<string, string> { ["lat"] = "1" }));
        }
    }
}
