/*
 * Declares the remote calls behind the app's data: token, app info upload, coupons, deals, stores,
 * notifications, resources and contact details. StoreManager passes store results straight through
 * or saves them locally.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MobileApp.Core.Models;

namespace MobileApp.Core.DataLayer.Abstraction
{
    public interface INetworkDataProvider
    {
        Task<InitalResult> GetAppTokenAsync();
        Task SendAppInformationAsync(AppInfo appInfo);
        /// <summary>
        /// Pages by offset and count, with the last download date passed as a string.
        /// </summary>
        Task<List<LoyaltyInfo>> GetCouponDetailsAsync(string lastDownloadDate,int offset,int count);
        Task SaveCustomerMessageAsync(ContactUsRequest contactUsRequest);
        Task<List<Stores>> GetClosestStores(GeoLocation geolocation);
        Task<List<Stores>> GetNearByStore(GeoLocation location);
        Task<List<ContactStore>> GetCustomerStoresAsync();
        Task<List<Stores>> GetStoreAttributes();
        /// <summary>
        /// The four doubles bound the visible map area; StoreManager.GetStoresInView derives them
        /// from two corner points.
        /// </summary>
        Task<List<Stores>> GetStoresInVisibleArea(GeoLocation userLocation, GeoLocation centerLocation, double north, double south, double east, double west);
        Task<List<NotificationItem>> GetNotifications(string downloadDate);
        Task<AppResourceResult> GetAppResourcesAsync();
        Task<List<WeeklyDeals>> GetWeeklyDeals(int offset,int count);
        Task<List<SeasonalDeals>> GetSeasonalDeals(int offset, int count);
        Task<List<LoyaltyInfo>> GetWalletCouponsAsync(string lastDownloadDate);
        Task<ContactUsDetails> GetContactDetails();
    }
}
