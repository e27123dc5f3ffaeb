/*
 * Shows the user's loyalty rewards sorted by expiry and opens a detail popup for a tapped one.
 * GetLoyaltyInfo is called from outside to fill the list, and again when the detail popup closes,
 * through a Popping handler that removes itself after one run.
 */
using MobileApp.Core;
using MobileApp.Core.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using _melleTix.MobileApp.Views;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Events;
using Xamarin.Forms;

namespace _melleTix.MobileApp.ViewModels
{
    public class DigitalWalletViewModel : BaseViewModel
    {

        ObservableCollection<LoyaltyInfo> loyaltyItems;
        public ObservableCollection<LoyaltyInfo> LoyaltyItems
        {
            get { return loyaltyItems; }
            set
            {
                SetProperty(ref loyaltyItems, value);
            }
        }
        public Command ShowDetailCommand { private set; get; }
        public Command LoadMoreRewardsCommand { private set; get; }

        public DigitalWalletViewModel()
        {
            Title = "Your Wallet";
            ShowDetailCommand = new Command(ShowDetailAction);
        }
        public async void GetLoyaltyInfo()
        {
            try
            {
                var loyaltyInfos = await BusinessFacade.Instance.GetLoyaltyInfoAsync();
                // An empty result leaves the current list in place. Otherwise items are ordered
                // earliest expiry first.
                if (loyaltyInfos.Count > 0)
                {
                    LoyaltyItems = new ObservableCollection<LoyaltyInfo>(loyaltyInfos.OrderBy(item => item.ExpiryDate));
                }
            }
            catch (Exception e)
            {
                AnalyticsHelper.LogException("Loyalty list", e);
            }
        }

        private async void ShowDetailAction(object obj)
        {
            try
            {
                if (!IsBusy)
                {
                    IsBusy = true;
                    // The tapped coupon is passed to the facade before the popup opens.
                    await BusinessFacade.Instance.SelectNotification((obj as LoyaltyInfo).CouponId);
                    // Subscribed before the push so the close is caught. The handler removes
                    // itself, so each open that reaches this line adds one handler.
                    PopupNavigation.Instance.Popping += Instance_Popping;
                    await PopupNavigation.Instance.PushAsync(new LoyaltyDetailPage());
                    IsBusy = false;
                }
            }
            catch (Exception e)
            {
                // A failed open leaves no popup to close, so the refresh handler and the busy flag
                // are released here.
                PopupNavigation.Instance.Popping -= Instance_Popping;
                IsBusy = false;
                AnalyticsHelper.LogException("Loyalty Detail Popup", e);
            }
        }

        private void Instance_Popping(object sender, PopupNavigationEventArgs e)
        {
            // Reloads the list when the popup starts closing, then unsubscribes so later popups do
            // not trigger it again.
            GetLoyaltyInfo();
            PopupNavigation.Instance.Popping -= Instance_Popping;
        }
    }
}
