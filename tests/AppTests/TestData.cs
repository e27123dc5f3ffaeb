/*
 * Builds one JSON document shaped like the web API's response, holding stores, coupons, weekly and
 * seasonal deals, and notifications. The private helpers Store, Coupon and Notification each
 * return an anonymous object whose property names become the JSON keys, and Json serializes them
 * all together. Most dates are offsets from the single captured Now, so documents built within one
 * run share the same reference instant.
 */
using System;
using System.Linq;
using System.Text.Json;

namespace AppTests
{
    /// <summary>
    /// The web API's data for the tests, dated around the time of the run.
    /// </summary>
    public static class TestData
    {
        /// <summary>
        /// Read once, when the class is first used, so every date derived from it in a run has the
        /// same anchor.
        /// </summary>
        public static readonly DateTime Now = DateTime.Now;

        /// <summary>
        /// Where the device is: nearest to Hillside. Eastside is nearest to the app's fallback point.
        /// </summary>
        public const double DeviceLatitude = 34.11, DeviceLongitude = -118.21;

        /// <summary>
        /// Writes a local time to the second with no zone suffix, so a reader cannot tell it apart
        /// from any other local time.
        /// </summary>
        static string Local(DateTime date) => date.ToString("yyyy-MM-ddTHH:mm:ss");

        /// <summary>
        /// Address, zip and phone are derived from the id: for store 201 they are "201 Eastside
        /// Road", "9201" and "213-555-0201".
        /// </summary>
        static object Store(long id, string name, string city, double latitude, double longitude) => new
        {
            storeId = id, storeName = name, address = id + " " + name + " Road", city, county = "Los Angeles", state = "CA", zip = "9" + id,
            phone = "213-555-0" + id, image = $"https://images.example/{id}.jpg", latitude, longitude,
            hours = "0,0900,1800;1,0830,2100;2,1000,2100;3,0800,2100;4,1130,2100;5,0800,2200;6,0900,2200", attributes = "Pharmacy", bannerImage = ""
        };

        /// <summary>
        /// The coupon started one day before Now and expires expiresInDays after it. Its code is
        /// "CODE" plus the id, such as CODE301, which the tests match against. An empty
        /// activationTime, as for 302, is passed through unchanged. publishedDate uses UTC in
        /// round-trip format, unlike the other dates.
        /// </summary>
        static object Coupon(int id, string name, double expiresInDays, string activationTime) => new
        {
            couponsId = id, couponName = name, couponImage = $"https://images.example/c{id}.jpg", couponDescription = name + " at checkout",
            termsConditions = "One per customer", couponDwalletImage = "", couponDwalletDescription = name, couponExpSoonColor = "#D60291",
            couponCode = "CODE" + id, couponType = "ActivationCoupon", couponStartDate = Local(Now.AddDays(-1)),
            couponExpiryDate = Local(Now.AddDays(expiresInDays)), activationTime, publishedDate = DateTime.UtcNow.AddDays(-1).ToString("o")
        };

        /// <summary>
        /// Each notification started an hour before Now and expires seven days after it. A couponId
        /// of 0 or a null link is serialized as given.
        /// </summary>
        static object Notification(int id, int couponId, string name, string link) => new
        {
            notificationId = id, couponId, notificationMessage = name + ": read all about it in the app and in store today", notificationsName = name,
            link, calcExpiryDate = Local(Now.AddDays(7)), image = "", expiryDate = "", startDate = Local(Now.AddHours(-1))
        };

        /// <summary>
        /// Range(501, 7) yields deals 501 to 507, and Range(601, 4) yields 601 to 604. Notification
        /// 401 points at coupon 301, 402 has no coupon but a link, and 403 points at coupon 399,
        /// which is not in the coupon list.
        /// </summary>
        public static string Json() => JsonSerializer.Serialize(new
        {
            seasonalSavings = "Save big this season",
            contactUs = new { CustRelationNo = "800-555-0150", CorporateOfficeNo = "800-555-0151", Department = "Customer Care" },
            stores = new[]
            {
                Store(201, "Eastside", "Los Angeles", 34.02, -118.19),
                Store(202, "Hillside", "Glendale", 34.10, -118.20),
                Store(203, "Valley", "Van Nuys", 34.20, -118.45),
                Store(204, "Desert", "Barstow", 34.90, -117.00)
            },
            coupons = new[]
            {
                Coupon(301, "TEN OFF", 5, "00:15:00"),
                Coupon(302, "FREE COFFEE", 1, ""),
                Coupon(303, "BOGO", 10, "01:00:00"),
                Coupon(304, "FIVE OFF", 3, "00:30:00")
            },
            weeklyDeals = Enumerable.Range(501, 7).Select(id => new
            {
                weeklyDealsId = id, title = "Deal " + id, price = "$" + id, image = $"https://images.example/w{id}.jpg",
                link = "https://shop.example/weekly/" + id, startDate = Local(Now.AddDays(-1)), expiryDate = Local(Now.AddDays(7))
            }),
            seasonalDeals = Enumerable.Range(601, 4).Select(id => new
            {
                seasonalID = id, title = "Season " + id, description = "Seasonal", image = $"https://images.example/s{id}.jpg",
                link = "https://shop.example/seasonal/" + id, startDate = Local(Now.AddDays(-1)), expiryDate = Local(Now.AddDays(30))
            }),
            notifications = new[]
            {
                Notification(401, 301, "Ten off", null),
                Notification(402, 0, "Store news", "https://shop.example/news"),
                Notification(403, 399, "Gone coupon", null)
            }
        });
    }
}
