/*
 * Maps each app data request onto a web API call. Every public method builds the full address with
 * GetURL, packs its arguments into a string-keyed dictionary of query values or into a request
 * object, and returns the injected REST service's task without awaiting it. The class keeps no
 * state besides that service, so its methods need no call order. Decimal coordinates are written
 * with the invariant culture, so the server sees a dot as the decimal separator whatever the
 * device culture.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using MobileApp.Core.DataLayer.Abstraction;
using MobileApp.Core.Helpers;
using MobileApp.Core.Models;
using Newtonsoft.Json;

namespace MobileApp.Core.DataLayer
{
    /// <summary>
    /// Builds the request URL and query parameters for each web API call and hands them to the REST
    /// service.
    /// </summary>
    public class NetworkDataProvider : INetworkDataProvider
    {
        /// <summary>
        /// Set once in the constructor and never replaced; every request goes through it.
        /// </summary>
        IRestService restService;

        public NetworkDataProvider(IRestService restService)
        {
            this.restService = restService;
        }

        public Task<InitalResult> GetAppTokenAsync()
        {
            // Sends no parameters; the result is whatever the service deserializes from the
            // response.
            return restService.GetAsync<InitalResult>(GetURL(RestUrls.Get99AppToken));
        }

        public Task SendAppInformationAsync(AppInfo appInfo)
        {
            // Copies the device details into the handshake body; UserToken is always null at this
            // stage.
            var initiateHandShakeRequest = new HandShakeRequest
            {
                DeviceCategory = appInfo.DeviceOS,
                PushNotificationToken = string.IsNullOrWhiteSpace(appInfo.PushToken)?null: appInfo.PushToken,  
                The99DeviceUniqueId = appInfo.AppToken,
                UserToken = null
            };

            // The string response is returned as a plain Task, so callers can await completion but
            // cannot read the body.
            return restService.PostAsync<string>(GetURL(RestUrls.SendAppInfo), initiateHandShakeRequest);
        }

        public Task<AppResourceResult> GetAppResourcesAsync()
        {
            return restService.GetAsync<AppResourceResult>(GetURL(RestUrls.GetResources));
        }

        public Task<List<LoyaltyInfo>> GetCouponDetailsAsync(string downloadDate, int offset, int count)
        {
            // downloadDate is passed through unformatted; offset 20 and count 10, for example,
            // become the query values offset=20 and count=10.
            var param = new Dictionary<string, string>
            {
                {"date", downloadDate },
                {"offset",offset.ToString() },
                {"count",count.ToString() }
            };


            return restService.GetAsyncWithParameter<List<LoyaltyInfo>>(GetURL(RestUrls.GetCoupon), param);
        }

        public Task SaveCustomerMessageAsync(ContactUsRequest contactUsRequest)
        {
            return restService.PostAsync<string>(GetURL(RestUrls.SendContactUsMessage), contactUsRequest);
        }


        public Task<List<ContactStore>> GetCustomerStoresAsync()
        {
            return restService.GetAsync<List<ContactStore>>(GetURL(RestUrls.GetCustomerStore));
        }

        public Task<List<Stores>> GetNearByStore(GeoLocation location)
        {

            var param = new Dictionary<string, string>
            {
                {"lat", location.Latitude.ToString(CultureInfo.InvariantCulture) },
                {"lng", location.Longitude.ToString(CultureInfo.InvariantCulture) }
                
            };


            return restService.GetAsyncWithParameter<List<Stores>>(GetURL(RestUrls.GetNearestStore), param);
        }

        public Task<List<Stores>> GetClosestStores(GeoLocation location)
        {
            // Builds the same lat/lng pair as GetNearByStore but sends it to the GetClosestStore
            // path.
            var param = new Dictionary<string, string>
            {
                {"lat", location.Latitude.ToString(CultureInfo.InvariantCulture) },
                {"lng", location.Longitude.ToString(CultureInfo.InvariantCulture) }

            };


            return restService.GetAsyncWithParameter<List<Stores>>(GetURL(RestUrls.GetClosestStore), param);

        }

        public Task<List<Stores>> GetStoreAttributes()
        {
           return restService.GetAsync<List<Stores>>(GetURL(RestUrls.StoreAttributes));
        }

        public Task<List<Stores>> GetStoresInVisibleArea(GeoLocation userLocation,GeoLocation centerLocation,double north,double south,double east,double west)
        {
            // Sends eight values: the map centre, the user position and the four box edges, each
            // formatted with the invariant culture and forwarded exactly as received.
            var param = new Dictionary<string, string>
            {
                
                {"mapCenterLat", centerLocation.Latitude.ToString(CultureInfo.InvariantCulture) },
                {"mapCenterLong", centerLocation.Longitude.ToString(CultureInfo.InvariantCulture) },
                {"userLat", userLocation.Latitude.ToString(CultureInfo.InvariantCulture) },
                {"userLong", userLocation.Longitude.ToString(CultureInfo.InvariantCulture) },
                {"south", south.ToString(CultureInfo.InvariantCulture) },
                {"west", west.ToString(CultureInfo.InvariantCulture) },
                {"north", north.ToString(CultureInfo.InvariantCulture) },
                {"east", east.ToString(CultureInfo.InvariantCulture) },

            };
            // Uses the same endpoint as GetNearByStore; only the bounding box and map-centre
            // parameters differ.
            return restService.GetAsyncWithParameter<List<Stores>>(GetURL(RestUrls.StoresInView), param);
        }

        public Task<List<NotificationItem>> GetNotifications(string downloadDate)
        {

            // Only the date filter is sent, passed through exactly as given.
            var param = new Dictionary<string, string>
            {
                {"date", downloadDate }
                
            };
            // This path starts with a slash, so together with the base URL it produces a double
            // slash.
            return restService.GetAsyncWithParameter<List<NotificationItem>>(GetURL(RestUrls.GetNotification),param );
        }

         /// <summary>
         /// Every path is appended to the base address of RestUrls.
         /// </summary>
         private string GetURL(string api)
        {
            // Plain concatenation adds or trims no slash, so each path in RestUrls must fit the
            // base exactly as written.
            return RestUrls.BaseURL + api;
         }

        public Task<List<SeasonalDeals>> GetSeasonalDeals(int offset, int count)
        {
            // For example, GetSeasonalDeals(0, 25) sends offset=0 and count=25.
            var param = new Dictionary<string, string>
            {

                {"offset", offset.ToString() },
                {"count", count.ToString() },

            };
            return restService.GetAsyncWithParameter<List<SeasonalDeals>>(GetURL(RestUrls.GetSeasonalDeals), param);

        }

        public Task<List<WeeklyDeals>> GetWeeklyDeals(int offset, int count)
        {
            var param = new Dictionary<string, string>
            {
                {"offset", offset.ToString() },
                {"count", count.ToString() }
            };
            return restService.GetAsyncWithParameter<List<WeeklyDeals>>(GetURL(RestUrls.GetWeeklyDeals), param);
        }

        public Task<List<LoyaltyInfo>> GetWalletCouponsAsync(string lastDownloadDate)
        {
            // Sends a single "date" parameter, as GetNotifications does, here holding the last
            // download date.
            var param = new Dictionary<string, string>
            {
                { "date",lastDownloadDate }
            };
            return restService.GetAsyncWithParameter<List<LoyaltyInfo>>(GetURL(RestUrls.GetWalletCoupons), param);
        }

        public Task<ContactUsDetails> GetContactDetails()
        {
            return restService.GetAsync<ContactUsDetails>(GetURL(RestUrls.GetContactDetails));
        }
    }
}
