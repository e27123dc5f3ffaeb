/*
 * Holds the app's single shared facade, built once by the static constructor. It wires a
 * REST-backed network provider, local repositories and two managers, and gives the UI async calls
 * for coupons, notifications, deals, stores and push-token registration. Initialize must run
 * first, because the methods that read or write settings or query the platform use the config
 * provider and platform helper that only Initialize stores. Most fetch methods follow one path:
 * ask the network provider, save a non-empty result through a repository, then record flags or
 * timestamps as key/value settings. Instance state shared across calls includes IsBusy,
 * ActiveLoyalty, HasNewNotification and the in-memory appState.
 */
using System;
using System.Collections.Generic;
using MobileApp.Core.Datalayer.Abstraction;
using MobileApp.Core.DataLayer;
using MobileApp.Core.DataLayer.Abstraction;
using MobileApp.Core.DataLayer.Repository;
using MobileApp.Core.DataLayer.Repository.Abstraction;
using MobileApp.Core.Helpers;
using MobileApp.Core.Helpers.Abstraction;
using MobileApp.Core.Manager;
using MobileApp.Core.Models;
using System.Threading.Tasks;


namespace MobileApp.Core
{
    public class BusinessFacade
    {
        /// <summary>
        /// Year-month-day pattern with zero-padded fields, used to send today's local date with the
        /// notification and coupon requests.
        /// </summary>
        private const string dateFormat = "yyyy-MM-dd";
        #region private Variables
       
        private IAppConfigurationProvider appconfigProvider;
        
        /// <summary>
        /// Backing field for AppToken99, filled by Get99AppToken from stored settings or from the
        /// server.
        /// </summary>
        private string appToken99;
       
       
        private string downloadDate;
        private IPlatformHelper platformHelper;
        private INetworkDataProvider networkDataProvider;
        private IRestService restService;
        private IWeeklyDealsRepository weeklyDealsRepository;
        private ISeasonalDealsRepository seasonalDealsRepository;
        private ILoyaltyRepository loyaltyRepository;
        private IContactStoreRepository contactStoreRepository;
        private INotificationRepository notificationRepository;
        private string seasonalSavings;
        private string contactNo;
        /// <summary>
        /// In-memory registration step. It starts at the enum's default value and becomes
        /// RecievedPushToken only through a SavePushNotificationToken call with savetoDb true, so
        /// the send step runs only after such a call in the same process.
        /// </summary>
        private AppState appState;
        /// <summary>
        /// Page size for the offset-based deal and coupon requests; offsets that are not multiples
        /// of it return an empty list without any network call.
        /// </summary>
        private int count = 3;
       

        private string PushToken;
        #endregion Private variables

        #region Public Properties
        public CustomerManager CustomerManager { get; private set; }
        public StoreManager StoreManager { get; private set; }
        public GeoLocation UserLocation { get; set; }
        /// <summary>
        /// Guard flag that SavePushNotificationToken sets while it runs and checks to drop
        /// overlapping calls; Initialize resets it to false.
        /// </summary>
        public bool IsBusy { get; private set; }
        public bool HasNewNotification { get; private set; }
        public LoyaltyInfo ActiveLoyalty { get; private set; }
        /// <summary>
        /// Set once by the static constructor and never replaced, so every caller shares the same
        /// facade and its state.
        /// </summary>
        public static BusinessFacade Instance { get; private set; }
        public string AppToken99
        {
            get { return appToken99; }
            private set { appToken99 = value; }
        }
        public string GetDownloadDate
        {
            get { return downloadDate; }
            private set { downloadDate = value; }
        }
        public SeasonalDeals SeasonalDealsInfo { get; private set; }
        public NotificationItem ActiveNotification { get; private set; }
        public string SeasonalSavings { get => seasonalSavings; set => seasonalSavings = value; }
        public string ContactNo { get => contactNo; set => contactNo = value; }
        public IBusinessFacadeCallBack BusinessFacadeCallBack { get; set; }
        #endregion Public Properties

        #region Constructor
        /// <summary>
        /// Runs before the first use of the type, so Instance exists before any caller reads it.
        /// </summary>
        static BusinessFacade()
        {
            Instance = new BusinessFacade();
        }

        /// <summary>
        /// CustomerManager and StoreManager receive the same network provider and contact store
        /// repository, so both work on one set of stored stores.
        /// </summary>
        private BusinessFacade()
        {
            restService = new RestService();
            networkDataProvider = new NetworkDataProvider(restService);
            loyaltyRepository = new LoyaltyRepository();
           contactStoreRepository = new ContactStoreRepository();
            CustomerManager = new CustomerManager(networkDataProvider, contactStoreRepository);
            StoreManager = new StoreManager(networkDataProvider, contactStoreRepository);
            notificationRepository = new NotificationRepository();
            weeklyDealsRepository = new WeeklyDealsRepository();
        }
        #endregion Constructor

        #region Public Methods
        /// <summary>
        /// Only stores the two dependencies. The finally block fires InitiCompleted whether or not
        /// the body throws, so the callback must be set before this call if it should be told.
        /// </summary>
        public void Initialize(IAppConfigurationProvider configProvider, IPlatformHelper platformHelper)
        {
            try
            {

                Console.WriteLine("!!!!!Initialization   Started!!!");
                
                this.platformHelper = platformHelper;
                appconfigProvider = configProvider;
                IsBusy = false;
            }
            catch (Exception)
            {
                IsBusy = false;
            }
            finally
            {
                BusinessFacadeCallBack?.InitiCompleted();
            }
        }
      
       
       /// <summary>
       /// Requests notifications for today's local date. A non-empty list is saved with
       /// insert-or-replace, and then the new-notification flag is raised and the callback fired. A
       /// null or empty result is returned unchanged and leaves the flag as it is.
       /// </summary>
       public async Task<List<NotificationItem>> GetNotifications()
        {
            var serverNotifications = await networkDataProvider.GetNotifications(DateTime.Now.ToString(dateFormat));
            if (serverNotifications!=null && serverNotifications.Count>0)
            {
                //persist the result to Db
                await notificationRepository.InsertOrReplaceAllAsync(serverNotifications);
                await UpdateNotificationStatus(true);
            }
            return serverNotifications;

        }

        /// <summary>
        /// Fetches wallet coupons in increments. On first run, with no stored timestamp, it sends
        /// null to ask for everything. Later runs send the stored timestamp so the server returns
        /// only what changed. The next stored timestamp is taken as UTC now after the request, not
        /// before it.
        /// </summary>
        public async Task<List<LoyaltyInfo>> GetWalletDetails()
        {
            List<LoyaltyInfo> couponInfo = new List<LoyaltyInfo>();

            var downloadDate = await GetAppConfigValueAsync(AppConfigs.LastDownloadDate);

            //First Time , No Dates to be sent
            if (string.IsNullOrEmpty(downloadDate))
            {
                downloadDate = DateTime.UtcNow.ToString();
                couponInfo = await networkDataProvider.GetWalletCouponsAsync(null);

            }
            else
            {
               
                // The stored text is parsed with the current culture, the same culture ToString
                // used to write it. A stored value that no longer parses throws FormatException
                // out of this method before any request is sent.
                DateTime lastDownloadDate = Convert.ToDateTime(downloadDate);
                downloadDate = lastDownloadDate.ToString();
                couponInfo = await networkDataProvider.GetWalletCouponsAsync(downloadDate);


            }
            //Persistence of Last Update
            downloadDate = DateTime.UtcNow.ToString();

            if (couponInfo != null && couponInfo.Count > 0)
            {
                //persist the result to Db
                await loyaltyRepository.InsertOrReplaceAllAsync(couponInfo);

            }
            // The timestamp is saved only once the coupons are persisted, so a failed request or
            // insert asks for those coupons again next time.
            if (couponInfo != null)
                await appconfigProvider.SetValue(AppConfigs.LastDownloadDate, downloadDate);
            return couponInfo;

        }

        /// <summary>
        /// Offset paging in steps of count. For example, offset 6 requests three coupons starting
        /// at 6 for today's date, while offset 4 returns an empty list with no request.
        /// </summary>
        public async Task<List<LoyaltyInfo>> GetLoyaltyForToday(int offset)
        {
            List<LoyaltyInfo> couponInfo = new List<LoyaltyInfo>();
            if (offset % count == 0)
            {
                couponInfo = await networkDataProvider.GetCouponDetailsAsync(DateTime.Now.ToString(dateFormat), offset, count);
            }

            return couponInfo;
        }

        public Task<int> ClearOldNotification()
        {
            return DeleteExpiredNotification();
        }

        public Task<int> ClearOldCoupon()
        {
            return DeleteExpiredCoupons();
        }

        /// <summary>
        /// SeasonalSavings becomes null when the resources call returns null. HasNewNotification
        /// changes only when the stored setting parses as a boolean, so a missing or empty value
        /// keeps the current flag.
        /// </summary>
        public async Task GetAppConfigurables()
        {
            var appResources = await networkDataProvider.GetAppResourcesAsync();
            SeasonalSavings = appResources?.seasonalSavings;

            bool notificationStatus;
            if (bool.TryParse(await GetAppConfigValueAsync(AppConfigs.NotificationRecieved), out notificationStatus))
            {
                HasNewNotification = notificationStatus;
            }
        }

        /// <summary>
        /// Reads only from the local repository, passing the current local time so the repository
        /// can select coupons still valid now.
        /// </summary>
        public Task<List<LoyaltyInfo>> GetLoyaltyInfoAsync()
        {
            return loyaltyRepository.GetValidLoyaltyAsync(DateTime.Now);
        }


        public void SelectLoyalty(LoyaltyInfo activeLoyaltyInfo)
        {
            ActiveLoyalty = activeLoyaltyInfo;
        }

        /// <summary>
        /// Looks up a stored coupon by id and makes it the active one, for example when a
        /// notification points to that coupon.
        /// </summary>
        public async Task SelectNotification(long couponid)
        {
            ActiveLoyalty = await loyaltyRepository.GetByIDAsync(couponid);
        }

        /// <summary>
        /// Needs ActiveLoyalty to be set first through SelectLoyalty or SelectNotification, or it
        /// throws NullReferenceException. ActivationTime is read with TimeSpan.Parse, so "00:30:00"
        /// moves the expiry to thirty minutes from now. A bare number such as "30" is read as days,
        /// and an unparsable value throws before anything is saved.
        /// </summary>
        public Task AcivateLoyaltyAsync()
        {
            TimeSpan seconds = TimeSpan.Parse(ActiveLoyalty.ActivationTime);
            ActiveLoyalty.Status = LoyaltyStatus.Active;
            ActiveLoyalty.ExpiryDate = DateTime.Now.AddTicks(seconds.Ticks);
            return loyaltyRepository.InsertOrUpdateAsync(ActiveLoyalty);
        }

        /// <summary>
        /// This is async void, so callers cannot await it and failures are swallowed by the empty
        /// catch. The flow is: optionally store the token and the state, fall back to the stored
        /// token when none is given, then, if online and in the RecievedPushToken step, make sure
        /// an app token exists, send the device info and store the advanced state.
        /// </summary>
        public async void SavePushNotificationToken(string token, bool savetoDb = false)
        {
            // Checked outside the try, so a dropped call does not clear IsBusy for the running one.
            if (IsBusy)
            {
                Console.WriteLine("!!!!!!!if(IsBusy)");
                return;
            }
            try
            {
                // A separate provider with its own RestService is used here instead of the shared
                // networkDataProvider field.
                var apiProvider = new NetworkDataProvider(new RestService());
                IsBusy = true;
                //server if app not registered
                if (savetoDb)
                {
                    Console.WriteLine("!!!!!!!if (savetoDb)");
                    await appconfigProvider.SetValue(AppConfigs.PushToken, token);
                    await appconfigProvider.SetValue(AppConfigs.AppState, AppState.RecievedPushToken.ToString());
                    appState = AppState.RecievedPushToken;
                }

                if (string.IsNullOrEmpty(token))
                {
                    Console.WriteLine("string.IsNullOrEmpty( token)");
                    // An empty argument means a retry, so the token saved by an earlier savetoDb
                    // call is used.
                    token = await GetAppConfigValueAsync(AppConfigs.PushToken);
                }

                if (platformHelper.CheckNetworkConnectivity() && !string.IsNullOrEmpty(token))
                {
                    Console.WriteLine("!!!!! if (platformHelper.CheckNetworkConnectivity() && !string.IsNullOrEmpty(token))");
                    if (appState == AppState.RecievedPushToken)
                    {
                        // This must come before GetAppInfo, which copies AppToken99 into the
                        // payload.
                        await Get99AppToken();
                        var appinfo = GetAppInfo();
                        // GetAppInfo leaves PushToken empty, so the token is filled in here before
                        // sending.
                        appinfo.PushToken = token;
                        await apiProvider.SendAppInformationAsync(appinfo);
                        // The step advances only after the send succeeds. If the send throws, the
                        // catch leaves appState at RecievedPushToken, so a later call tries again.
                        appState = AppState.SendPushTokenComplete;
                        //save values to the database
                        await appconfigProvider.SetValue(AppConfigs.AppState, appState.ToString());
                    }
                }
                Console.WriteLine("!!!!! Completed");

            }
            catch (Exception)
            {

            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Clears the in-memory flag and starts writing "False" to settings without awaiting it.
        /// The returned task is the repository read of notifications for the current time, not the
        /// settings write.
        /// </summary>
        public Task<List<NotificationItem>> GetAllNotificationAsync()
        {
            HasNewNotification = false;
            appconfigProvider.SetValue(AppConfigs.NotificationRecieved, false.ToString());
            return notificationRepository.GetNotifications(DateTime.Now);
        }

        /// <summary>
        /// Sets the in-memory flag to true and fires the callback whatever status is passed; only
        /// the stored setting follows status, as "True" or "False".
        /// </summary>
        public Task UpdateNotificationStatus(bool status)
        {
            HasNewNotification = true;
            BusinessFacadeCallBack?.NewNotificationRecieved();
            return appconfigProvider.SetValue(AppConfigs.NotificationRecieved, status.ToString());
        }

        public Task RemoveNotification(NotificationItem notificationitem)
        {
            return  notificationRepository.DeleteAsync(notificationitem);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Uses the app token saved in settings when one exists. Otherwise it asks the server once
        /// and saves the returned UniqueID, so later calls make no request.
        /// </summary>
        private async Task Get99AppToken()
        {
            AppToken99 = await GetAppConfigValueAsync(AppConfigs.AppToken99);
            if (string.IsNullOrEmpty(AppToken99))
            {
                AppToken99 = (await networkDataProvider.GetAppTokenAsync()).UniqueID;
                await appconfigProvider.SetValue(AppConfigs.AppToken99, AppToken99);
            }
        }

        private Task<int> DeleteExpiredCoupons()
        {
            return loyaltyRepository.DeleteExpiredCoupon(DateTime.Now);
        }

        private Task<int> DeleteExpiredNotification()
        {
            return notificationRepository.DeleteNotification(DateTime.Now);
        }

        /// <summary>
        /// Returns null when the setting has no entry, or an empty string when the provider throws
        /// InvalidOperationException. Callers test with IsNullOrEmpty, which treats both cases as
        /// no value. Other exceptions pass through.
        /// </summary>
        private async Task<string> GetAppConfigValueAsync(string key)
        {
            try
            {
                return (await appconfigProvider.GetValueAsync(key))?.Value;
            }
            catch (InvalidOperationException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds the registration payload from platform details and the current AppToken99, with
        /// PushToken left empty for the caller to set.
        /// </summary>
        private AppInfo GetAppInfo()
        {
            return new AppInfo
            {
                DeviceOS = platformHelper.GetPlatformOS(),
                DeviceType = platformHelper.GetDeviceFormFactor(),
                AppToken = AppToken99,
                PushToken = string.Empty
            };
        }

        #endregion Private Methods


        /// <summary>
        /// Uses the same offset rule as GetLoyaltyForToday. Seasonal deals are returned straight
        /// from the network and are not saved.
        /// </summary>
        public async Task<List<SeasonalDeals>> GetSeasonalDealsAsync(int offset)
        {
            List<SeasonalDeals> seasonalDeals = new List<SeasonalDeals>();

            if (offset % count == 0)
            {
                seasonalDeals = await networkDataProvider.GetSeasonalDeals(offset, count);

            }

            return seasonalDeals;
        }

        /// <summary>
        /// Saves a non-empty page with insert-or-replace. When the device is offline, the result is
        /// replaced by the locally stored deals valid now, whatever the offset, so an offline call
        /// with offset 0 or 5 returns the same stored list.
        /// </summary>
        public async Task<List<WeeklyDeals>> GetWeeklyDealsAsync(int offset)
        {
            List<WeeklyDeals> weeklyDeals = new List<WeeklyDeals>();

            if (offset % count == 0)
            {
                weeklyDeals = await networkDataProvider.GetWeeklyDeals(offset, count);
                if (weeklyDeals != null)
                {
                    if (weeklyDeals.Count > 0)
                    {
                        await weeklyDealsRepository.InsertOrReplaceAllAsync(weeklyDeals);
                    }
                }
               
            }

            if (!platformHelper.CheckNetworkConnectivity())
            {
                weeklyDeals = await weeklyDealsRepository.GetValidWeeklyDealsAsync(DateTime.Now);
            }

            return weeklyDeals;
        }

        public Task GetStoreDetails()
        {
            // Delegates to StoreManager, which holds the contact store repository shared with
            // CustomerManager.
            return StoreManager.DownloadStoresInformation();
        }

        public Task<ContactUsDetails> GetContactNumbers()
        {
            return networkDataProvider.GetContactDetails();
        }
    }
}
