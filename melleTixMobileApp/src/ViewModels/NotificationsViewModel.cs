/*
 * View model for the notifications list. GetNotification loads the items from BusinessFacade into
 * a bindable collection. Tapping an item either opens the matching coupon in the loyalty detail
 * popup or opens the item's link in the in-app web page.
 */
using MobileApp.Core;
using MobileApp.Core.Helpers.Abstraction;
using MobileApp.Core.Models;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace _melleTix.MobileApp.ViewModels
{
    public class NotificationsViewModel : BaseViewModel
    {
        /// <summary>
        /// Created in the constructor but not read in this class.
        /// </summary>
        IPlatformHelper helper;
        public Command ShowNotificationDetailCommand { get; set; }
        private ObservableCollection<NotificationItem> notificationItems;

        public ObservableCollection<NotificationItem> NotificationItems
        {
            get { return notificationItems; }
            set { SetProperty(ref notificationItems, value); }
        }

        public NotificationsViewModel()
        {
            BackButtonVisible = true;
            TabBarVisible = false;
            TitleBarVisible = true;
            Title = "Notifications";
            this.helper = new Helpers.PlatformHelper();
            ShowNotificationDetailCommand = new Command(ShowNotificationDetailAction);
        }


        /// <summary>
        /// The collection is replaced only when at least one notification comes back. An empty
        /// result leaves the previous list, which is null before the first successful load.
        /// </summary>
        public async void GetNotification()
        {
            var notificationInfo = await BusinessFacade.Instance.GetAllNotificationAsync();
            if (notificationInfo.Count > 0)
            {
                NotificationItems = new ObservableCollection<NotificationItem>(notificationInfo);
            }
        }

        /// <summary>
        /// obj is expected to be the tapped NotificationItem; anything else becomes null, and the
        /// resulting NullReferenceException is caught and logged.
        /// </summary>
        async void ShowNotificationDetailAction(object obj)
        {
            try
            {
                NotificationItem notificationitem = obj as NotificationItem;
                // A positive CouponRewardId marks a coupon notification. The selection is awaited
                // before the detail popup is created so that the popup sees the chosen coupon.
                if (notificationitem.CouponRewardId > 0)
                {
                    await BusinessFacade.Instance.SelectNotification(notificationitem.CouponRewardId);
                    await PopupNavigation.Instance.PushAsync(new Views.LoyaltyDetailPage(), true);
                }
                else
                {
                    if (notificationitem.Link != null)
                    {
                        // The (title, link) tuple matches the shape that
                        // WebPageViewModel.Initialize unpacks.
                        await PageNavigator.NavigateTo<Tuple<string, string>>("WebPageViewModel", new Tuple<string, string>(notificationitem.NotificationName, notificationitem.Link.ToString()), false);
                    }
                    else
                    {
                        AnalyticsHelper.LogEvent("General Notification ", "Link null");
                    }

                }           
            }
            catch(Exception e)
            {
                AnalyticsHelper.LogException("Notification Action", e);
            }
   }
    }

}
