/*
 * Drives the home screen. On first appearance it clears old coupons, runs four facade loads in
 * parallel, then fills weekly deals, seasonal deals and rewards from the facade; later appearances
 * only refresh rewards. The constructor registers the view model as the facade's callback, so a
 * finished initialisation or an incoming notification refreshes the screen on the main thread. The
 * two deal lists page by using their current count as the offset and share IsBusy to keep loads
 * from overlapping. Commands route taps to web pages, notifications, contact, the wallet or the
 * phone dialer, and each command logs its own failures through analytics instead of rethrowing.
 */
using _melleTix.MobileApp.Abstraction;


using _melleTix.MobileApp.Helpers;
using MobileApp.Core;
using MobileApp.Core.Helpers.Abstraction;
using MobileApp.Core.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace _melleTix.MobileApp.ViewModels
{
     /// <summary>
     /// Home screen view model; the facade calls back into it when initialisation finishes or a
     /// notification arrives.
     /// </summary>
     public class HomePageViewModel : BaseViewModel,IBusinessFacadeCallBack
     {
        /// <summary>
        /// Platform progress indicator resolved through DependencyService when the view model is
        /// constructed.
        /// </summary>
        IProgressBarIndicator iprogressBarIndicator;
        private bool newNotificationPresent;
        public Command ShowNotificationCommand { get; private set; }
        public Command LoadMoreWeeklyDealsCommand { get; private set; }
        public Command LoadMoreSeasonalDealsCommand { get; private set; }
        public Command NavigateCommand { get; private set; }
        public Command NavigateCommandForSeasonalDeals { get; private set; }
        public Command LoadMoreRewardsCommand { get; private set; }
        public Command SendMessageCommand { get; private set; }
        public Command NavigateDigitalWalletCommand { get; private set; }
        public Command  PrivacyPolicyCommand { get; private set; }

        public Command ContactCommand { get; private set; }
        public string homeImage;
        public Uri imageLink;
        private int _itemTreshold;      
        private int offset;
        private int _itemTresholdweekly;
        private int _itemTresholdseasonal;
        public string seasonalsavings;
        /// <summary>
        /// True until ProgressBarOnAppearing completes its try body once; it picks between the full
        /// first load and the rewards-only refresh.
        /// </summary>
        private bool loadingStatus;
        PlatformHelper helper;
        private bool rewardVisible;
        public string homePageTitle;

        public string Seasonalsavings
        {
            get => seasonalsavings;
            set => SetProperty(ref seasonalsavings, value);
        }
        private ObservableCollection<WeeklyDeals> weeklyDealsList;
        public ObservableCollection<WeeklyDeals> WeeklyDealsList
        {
            get => weeklyDealsList;
            set => SetProperty(ref weeklyDealsList, value);
        }
        private ObservableCollection<SeasonalDeals> seasonalDealsList;
        public ObservableCollection<SeasonalDeals> SeasonalDealsList
        {
            get => seasonalDealsList;
            set => SetProperty(ref seasonalDealsList, value);
        }
        private ObservableCollection<LoyaltyInfo> rewardsList;
        public ObservableCollection<LoyaltyInfo> RewardsList
        {
            get => rewardsList;
            set => SetProperty(ref rewardsList, value);
        }
        public string HomeImage
        {
            get => homeImage;
            set => SetProperty(ref homeImage, value);
        }
        public Uri ImageLink
        {
            get => imageLink;
            set => SetProperty(ref imageLink, value);
        }

        public bool NewNotificationPresent
        {
            get => newNotificationPresent;
            set => SetProperty(ref newNotificationPresent, value);
        }
        public bool RewardVisible
        {
            get => rewardVisible;
            set => SetProperty(ref rewardVisible, value);
        }







       
        /// <summary>
        /// RewardVisible starts true, so the rewards section shows until FillRewards decides from
        /// real data whether there is anything to show.
        /// </summary>
        public HomePageViewModel()
        {
            ItemTreshold = 1;            
            ItemTresholdWeekly = 1;
            ItemTresholdSeasonal = 1;
            loadingStatus = true;
            RewardVisible = true;
            TitleBarVisible = false;
            ShowNotificationCommand = new Command(ShowNotificationAction);
            NavigateCommand = new Command(ShowImageAction);
            NavigateCommandForSeasonalDeals = new Command(ShowImageActionSeasonal);
            NavigateDigitalWalletCommand = new Command(NavigateDigitalWalletAction);
            LoadMoreWeeklyDealsCommand = new Command(LoadMoreWeeklyDealsAction);
            LoadMoreSeasonalDealsCommand = new Command(LoadMoreSeasonalDealsAction);
            SendMessageCommand = new Command(SendMessageAction);
            PrivacyPolicyCommand = new Command(PrivacyPolicyAction);
            ContactCommand = new Command(ConatctAction);
            
          
            iprogressBarIndicator = DependencyService.Get<IProgressBarIndicator>();
            helper = new PlatformHelper();
            // The facade has a single callback slot, so the home view model constructed most
            // recently is the one that receives InitiCompleted and NewNotificationRecieved.
            BusinessFacade.Instance.BusinessFacadeCallBack = this;
        }

       
        /// <summary>
        /// Set to 1 in the constructor and left unchanged afterwards; the weekly and seasonal lists
        /// have their own thresholds, which their paging commands turn off independently.
        /// </summary>
        public int ItemTreshold {
            get { return _itemTreshold; }
            set { SetProperty(ref _itemTreshold, value); }
        }

        public int ItemTresholdWeekly
        {
            get { return _itemTresholdweekly; }
            set { SetProperty(ref _itemTresholdweekly, value); }
        }
        public int ItemTresholdSeasonal
        {
            get { return _itemTresholdseasonal; }
            set { SetProperty(ref _itemTresholdseasonal, value); }
        }


       
        /// <summary>
        /// A parameter that is not a WeeklyDeals leaves weeklyDeal null, and the Link check then
        /// throws into the catch. A deal without a link does nothing.
        /// </summary>
        private async void ShowImageAction(object obj)
        {
            try
            {
               
                    var weeklyDeal = obj as WeeklyDeals;
                    if (weeklyDeal.Link != null)
                    {
                        await PageNavigator.NavigateTo<Tuple<string, string>>("WebPageViewModel", new Tuple<string, string>("Dreamy Deals", weeklyDeal.Link.ToString()), false);
                    }

                
            }
            catch(Exception e)
            {
                AnalyticsHelper.LogException("Weekly Deals Click Navigation", e);
            }
        }
        /// <summary>
        /// A null seasonalDealsList throws at the loop below and is logged, so nothing opens before
        /// the first seasonal page has loaded.
        /// </summary>
        private async void ShowImageActionSeasonal(object obj)
        {
            try
            {

               
                // Every pass overwrites ImageLink, so the home image, which shows the last seasonal
                // deal, opens that deal's link; a tapped deal opens its own.
                foreach (SeasonalDeals deal in seasonalDealsList)
                {
                    ImageLink = deal.Link;
                }
                if (obj is SeasonalDeals tappedDeal)
                    ImageLink = tappedDeal.Link;
                // With an empty list ImageLink can still be null, and ToString throws into the
                // catch.
                await PageNavigator.NavigateTo<Tuple<string, string>>("WebPageViewModel", new Tuple<string, string>("Seasonal Deals", ImageLink.ToString()), false);
            }
            catch (Exception e)
            {
                AnalyticsHelper.LogException("Seasonal deals click Navigation", e);
            }
        }
         

        public async void ProgressBarOnAppearing()
        {
            try
            {
                // Full load only on the first appearance; later appearances just refresh rewards.
                if (loadingStatus)
                {                
                    //CLear Old coupons
                    await BusinessFacade.Instance.ClearOldCoupon();
                   // The four loads run in parallel and must all finish before the home lists are
                   // filled from the facade.
                   await Task.WhenAll(BusinessFacade.Instance.GetNotifications(), BusinessFacade.Instance.GetAppConfigurables(), BusinessFacade.Instance.GetStoreDetails(),BusinessFacade.Instance.GetWalletDetails());
                   
                        FillHomepageItems();
                }
                else
                {
                   // FillHomepageItems is async void, so the flag below is cleared before its
                   // fills complete.
                   await FillRewards();
                }
                // This is reached only when the try body succeeds. A failed first load leaves
                // loadingStatus true, so the next appearance retries the full load instead of
                // refreshing only rewards.
                loadingStatus = false;
                // Read after the loads so the badge reflects the notifications fetched above.
                NewNotificationPresent = BusinessFacade.Instance.HasNewNotification;

                // To prevent an eligible user from receiving a push notification on signing in again.
                BusinessFacade.Instance.SavePushNotificationToken(string.Empty, false);
            }
            catch(Exception ex)
            {
                AnalyticsHelper.LogException("HomePage",ex);
            }
        }
        /// <summary>
        /// Navigation waits for the clear to finish. If the clear throws, the notifications page is
        /// not opened and the error is logged.
        /// </summary>
        private async void  ShowNotificationAction(object obj)
        {
            try
            {
                //CLear Old notification
                await BusinessFacade.Instance.ClearOldNotification();
                await PageNavigator.NavigateTo("NotificationsViewModel");
            }
            catch (Exception e)
            {
                AnalyticsHelper.LogException("Show Notification", e);
            }
        }

        /// <summary>
        /// The navigation task is not awaited, so the catch covers only exceptions raised before
        /// NavigateTo returns.
        /// </summary>
        private void  SendMessageAction(object obj)
        {
            try
            {
                PageNavigator.NavigateTo("ContactUsViewModel");
            }
            catch(Exception e)
            {
                AnalyticsHelper.LogException("Send As Message -Home Page", e);
            }
        }
        private async void PrivacyPolicyAction(object obj)
        {
            try
            {
                // Opens the policy address through WebPageViewModel, with a fixed page title
                // passed in the tuple.
                await PageNavigator.NavigateTo<Tuple<string, string>>("WebPageViewModel", new Tuple<string, string>("Privacy Policy", "https://shop.example/legal-stuff/privacy-policy"), false);
            }
            catch (Exception e)
            {
                AnalyticsHelper.LogException("Privacy Policy click ", e);
            }
        }

        /// <summary>
        /// Takes no parameter, so the Command built from it uses the parameterless overload and
        /// ignores any command parameter.
        /// </summary>
        private void ConatctAction()
        {
            try
            {               
                helper.ShowPhoneDialer("555-010-0199");
            }
            catch (Exception e)
            {
            AnalyticsHelper.LogException("Phone dialer-Home page FAQ", e);
            }
        }

        private void NavigateDigitalWalletAction(object obj)
        {
            try
            {
                // A parameter that is not a LoyaltyInfo leaves result null; the CouponId check
                // then throws and the error is logged.
                var result = obj as LoyaltyInfo;
                // Only rewards that carry a coupon id open the wallet; others do nothing.
                if (result.CouponId > 0)
                {
                    PageNavigator.NavigateTo("DigitalWalletViewModel");
                }
            }
            catch(Exception ex)
            {
                AnalyticsHelper.LogException("Digital Wallet Navigation", ex);
            }
        }

        private async void LoadMoreWeeklyDealsAction(object obj)
        {
            // Skips a second load while one is running, as list scrolling can fire the command
            // repeatedly.
            if (IsBusy)
                return;

            IsBusy = true;
            try
            {

                // The current list size is the paging offset, so the list must only ever grow by
                // appended pages.
                var currentoffset = weeklyDealsList.Count;
                // With 10 deals loaded the request uses offset 10, and a page of 10 brings the
                // list to 20. If FillHomepageItems never assigned the list, the Count above
                // throws, the error is logged, and the finally block still clears IsBusy.
                var items = await BusinessFacade.Instance.GetWeeklyDealsAsync(currentoffset);
                foreach (var item in items)
                {
                    // Items are added to the existing ObservableCollection rather than replacing
                    // it, so the bound list receives collection-change notifications and keeps its
                    // scroll position.
                    WeeklyDealsList.Add(item);
                }
                // Logs the page size and the running total to the console.
                Console.WriteLine($"{items.Count()} {WeeklyDealsList.Count} ");
                if (items.Count() == 0)
                {
                    // On iOS only, a blank WeeklyDeals is appended as the final list item once
                    // paging ends.
                    if(Device.RuntimePlatform==Device.iOS)
                    WeeklyDealsList.Add(new WeeklyDeals());
                    // A threshold of -1 stops the list from asking for more items once a page
                    // comes back empty.
                    ItemTresholdWeekly = -1;
                }
            }
            catch (Exception ex)
            {
                AnalyticsHelper.LogException("Scroll refresh Weekly deals", ex);
            }
            finally
            {
                // Clearing IsBusy in finally lets a later scroll retry after a failed or empty
                // load.
                IsBusy = false;
            }
        }
        private async void LoadMoreSeasonalDealsAction(object obj)
        {
            // IsBusy is shared with weekly paging, so a seasonal request made while a weekly page
            // is loading returns at once. It is dropped, not queued, and waits for the next
            // threshold event.
            if (IsBusy)
                return;

            IsBusy = true;
            try
            {

                var currentoffset = seasonalDealsList.Count;
                var items = await BusinessFacade.Instance.GetSeasonalDealsAsync(currentoffset);
                foreach (var item in items)
                {
                    SeasonalDealsList.Add(item);
                }
                Console.WriteLine($"{items.Count()} {SeasonalDealsList.Count} ");
                if (items.Count() == 0)
                {
                    // No more seasonal pages: -1 turns off further threshold-driven loads.
                    ItemTresholdSeasonal = -1;
                }
                
            }
            catch (Exception ex)
            {
                AnalyticsHelper.LogException("Scroll refresh Seasonal deals", ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Facade callback from a background thread, so list updates are marshalled to the UI
        /// thread.
        /// </summary>
        public void InitiCompleted()
        {
            // FillHomepageItems can therefore run twice, once from here and once from the first
            // appearance. Each run replaces the deal lists only when data arrives.
            Device.BeginInvokeOnMainThread(() =>
            {
                FillHomepageItems();
            });
        }

        public void NewNotificationRecieved()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                NewNotificationPresent = BusinessFacade.Instance.HasNewNotification;
            });
        }

        private async void FillHomepageItems()
        {
            try
            {
                NewNotificationPresent = BusinessFacade.Instance.HasNewNotification;
                // offset is never assigned, so this is always the first page.
                var weeklyDeals = await BusinessFacade.Instance.GetWeeklyDealsAsync(offset);
                if (weeklyDeals != null && weeklyDeals.Any())
                {
                    // Lists are replaced only when data arrives, keeping earlier items when a reload
                    // returns nothing.
                    WeeklyDealsList = new ObservableCollection<WeeklyDeals>(weeklyDeals);

                }
                // Seasonal deals also start from offset 0; later pages come through
                // LoadMoreSeasonalDealsAction.
                var seasonaDeals = await BusinessFacade.Instance.GetSeasonalDealsAsync(offset);
                if(seasonaDeals!=null && seasonaDeals.Any())
                {
                    SeasonalDealsList = new ObservableCollection<SeasonalDeals>(seasonaDeals);

                }

            

                // FillRewards has no catch of its own, so any failure there lands in this catch
                // and skips the savings and image updates below.
                await FillRewards(); 
                // A null savings value becomes an empty string, so the binding shows nothing
                // instead of receiving null.
                Seasonalsavings = BusinessFacade.Instance.SeasonalSavings ?? string.Empty;
                if (SeasonalDealsList != null && SeasonalDealsList.Any())
                {
                    // HomeImage ends up as the last seasonal deal's image.
                    foreach (SeasonalDeals deal in SeasonalDealsList)
                    {
                        HomeImage = deal.Image;
                    }
                }
            }
            catch (Exception ex)
            {
                AnalyticsHelper.LogException("HomePage fill", ex);
            }
        }

        /// <summary>
        /// Shared by the first load and later appearances. It replaces RewardsList on each call and
        /// relies on its callers' try blocks for error handling.
        /// </summary>
        private async Task FillRewards()
        {
            var rewardsList = await  BusinessFacade.Instance.GetLoyaltyInfoAsync();
            // Assumes the facade never returns null; a null result throws.
            if (rewardsList.Count>0)
            {
                RewardVisible = true;
                // Rewards are listed soonest-expiring first.
                RewardsList = new ObservableCollection<LoyaltyInfo>(rewardsList.OrderBy(item => item.ExpiryDate));
                // The iOS-only blank LoyaltyInfo is added after sorting, so it always sits last in
                // the list.
                if(Device.RuntimePlatform==Device.iOS)
                    RewardsList.Add(new LoyaltyInfo());

            }
            else
            {
                // An empty result hides the section but leaves the previous RewardsList in place,
                // so it reappears unchanged if a later refresh finds rewards.
                RewardVisible = false;
            }
            

        }

      
    }
}
