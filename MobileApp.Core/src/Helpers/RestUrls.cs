namespace MobileApp.Core.Helpers
{
    public static class RestUrls
    {
        /// <summary>
        /// Every path below is relative to this base; it ends in a slash so the paths join without
        /// one of their own. The LOYALTY_API_URL environment variable, read once, replaces it.
        /// </summary>
        public static readonly string BaseURL = System.Environment.GetEnvironmentVariable("LOYALTY_API_URL") ?? "https://loyaltyappapi.example/";
        /// <summary>
        /// Sent with each request as the service access key.
        /// </summary>
        public const string SubscriptionKey = "YOUR_SUBSCRIPTION_KEY";


        /// <summary>
        /// Paths share the melleTixApi or findastoreapi prefix, which picks the service behind the
        /// base.
        /// </summary>
        public const string Get99AppToken = "melleTixApi/api/HandShake/GenerateUniqueId";
        public const string SendAppInfo = "melleTixApi/api/HandShake/InitiateHandShaking";


        public const string GetCoupon = "melleTixApi/api/Coupon/GetCouponDetails";

        public const string SendContactUsMessage = "melleTixApi/ContactUs/SendContactUsMessage";

        public const string GetClosestStore = "findastoreapi/stores/nearbi";
        /// <summary>
        /// The same path as StoresInView; the two differ only in how they are called.
        /// </summary>
        public const string GetNearestStore = "findastoreapi/stor-locator";

        public const string StoreAttributes = "findastoreapi/store-attributes-list";
        public const string StoresInView = "findastoreapi/stor-locator";

        public const string GetCustomerStore = "melleTixApi/api/Store/GetStoreLocation";


        /// <summary>
        /// Unlike the other paths this one starts with a slash, so joining it to the base yields a
        /// double slash.
        /// </summary>
        public const string GetNotification = "/melleTixApi/api/Notification/GetPushNotifications";
        public const string GetResources = "melleTixApi/api/Home/GetResources";
        public const string GetWeeklyDeals = "melleTixApi/api/Coupon/GetWeeklyDeals";

        public const string GetSeasonalDeals = "melleTixApi/api/Coupon/GetSeasonalDeals";

        public const string GetWalletCoupons = "melleTixApi/api/Coupon/GetWalletCouponDetails";

        public const string GetContactDetails = "melleTixApi/ContactUs/GetContactUsDetails";





    }
}
