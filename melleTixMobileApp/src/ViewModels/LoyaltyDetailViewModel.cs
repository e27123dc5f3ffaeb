/*
 * View model for the loyalty coupon detail popup. At construction it copies
 * BusinessFacade.Instance.ActiveLoyalty into bindable properties. The activate command asks the
 * user to confirm, activates the coupon through BusinessFacade and then refreshes visibility. A
 * one-second Device timer counts down to the expiry date in Activationtime until the coupon
 * expires or CleanTimer stops it. QRCodeVisible shares one backing field with ButtonVisible and
 * ExpiryVisible.
 */
using _melleTix.MobileApp.Views;
using MobileApp.Core;
using MobileApp.Core.Helpers.Abstraction;
using MobileApp.Core.Models;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;

namespace _melleTix.MobileApp.ViewModels
{
    public class LoyaltyDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Platform helper used to show the activation confirmation dialog.
        /// </summary>
        IPlatformHelper helper;

        /// <summary>
        /// Gates the countdown timer: a tick that finds it false returns false, which stops the
        /// timer.
        /// </summary>
        private bool timerEnabled;

        /// <summary>
        /// Reference taken once in the constructor; FillActivationTime instead reads
        /// BusinessFacade.Instance.ActiveLoyalty again on every tick.
        /// </summary>
        LoyaltyInfo loyaltyInfo;
        public Command closepopup { get; private set; }
        private string header1;

        public string Header1
        {
            get { return header1; }
            private set => SetProperty(ref header1, value);
        }
        private string header3;

        public string Header3
        {
            get { return header3; }
            private set => SetProperty(ref header3, value);
        }
        private string description;

        public string Description
        {
            get { return description; }
            private set => SetProperty(ref description, value);
        }
        private string termsandConditions;

        public string Termsandconditions
        {
            get { return termsandConditions; }
            private set => SetProperty(ref termsandConditions, value);
        }
        private string image2;

        public string Image2
        {
            get { return image2; }
            private set => SetProperty(ref image2, value);
        }

        /// <summary>
        /// Shown until UpdateLoyaltyProperties copies the real code from loyaltyInfo.
        /// </summary>
        private string loyaltyCode = "Invalid";

        public string LoyaltyCode
        {
            get { return loyaltyCode; }
            private set => SetProperty(ref loyaltyCode, value);
        }

        private bool qrCodeVisible;

        public bool QRCodeVisible
        {
            get { return qrCodeVisible; }
            // ButtonVisible and ExpiryVisible are computed from the same field, so their change
            // notifications are raised here as well.
            private set
            {
                SetProperty(ref qrCodeVisible, value);
                OnPropertyChanged(nameof(ButtonVisible));
                OnPropertyChanged(nameof(ExpiryVisible));
            }
        }
        private bool activateVisible;

        public bool ActivateVisible
        {
            get { return activateVisible; }
            private set => SetProperty(ref activateVisible, value);
        }

        public bool ButtonVisible
        {
            // The inverse of QRCodeVisible: the activate button shows only while the QR code is
            // hidden.
            get { return !qrCodeVisible; }
            private set => SetProperty(ref qrCodeVisible, value);
        }
        public bool ExpiryVisible
        {
            get { return qrCodeVisible; }
            private set => SetProperty(ref qrCodeVisible, value);
        }

        private string expiryDate = "Expires on oct 9th 2020 , 3:31pm";

        public string ExpiryDate
        {
            get { return expiryDate; }
            private set => SetProperty(ref expiryDate, value);
        }
        private string activationtime;

        public string Activationtime
        {
            get { return activationtime; }
            private set => SetProperty(ref activationtime, value);
        }

        private string buttonText = "Activate";

        public string ButtonText
        {
            get { return buttonText; }
            private set => SetProperty(ref buttonText, value);
        }
        private string couponName;

        public string CouponName
        {
            get { return couponName; }
            private set => SetProperty(ref couponName, value);
        }
        private string couponColor;

        public string CouponColor
        {
            get { return couponColor; }
            private set => SetProperty(ref couponColor, value);
        }
        /// <summary>
        /// Remaining time until expiry, recomputed on every timer tick.
        /// </summary>
        private TimeSpan couponActiveTime;

        public Command ActivateCommand { get; private set; }

        /// <summary>
        /// loyaltyInfo must be assigned before FillProperties runs, because FillProperties reads
        /// it; a null ActiveLoyalty makes construction throw.
        /// </summary>
        public LoyaltyDetailViewModel()
        {
            TitleBarVisible = true;
            BackButtonVisible = true;
            TabBarVisible = false;
            this.Title = "Valid Until";
            loyaltyInfo = BusinessFacade.Instance.ActiveLoyalty;
            this.helper = new Helpers.PlatformHelper();
            FillProperties();
            ActivateCommand = new Command(ActivateAction);
            closepopup = new Command(closepopupAction);
        }

        /// <summary>
        /// Pops the topmost popup with animation; any failure is logged rather than thrown, since
        /// async void cannot pass it to a caller.
        /// </summary>
        async void closepopupAction(object obj)
        {
            try
            {
                await PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception e)
            {
                AnalyticsHelper.LogException("Close Popup", e);
            }
        }
        /// <summary>
        /// A redeemed coupon just navigates back. Otherwise the user is asked to confirm only when
        /// ActivationTime has text, which is parsed as a duration; for example, "02:30:00" becomes
        /// "02 hours 30 minutes" in the prompt. A parse failure lands in the catch and is logged.
        /// </summary>
        async void ActivateAction(object obj)
        {
            try
            {
                if (loyaltyInfo.Status == LoyaltyStatus.Redeemed)
                {
                    await PageNavigator.NavigateBack();
                    return;
                }
                if (!string.IsNullOrEmpty(loyaltyInfo.ActivationTime))
                {
                    TimeSpan expiryTime = TimeSpan.Parse(loyaltyInfo.ActivationTime);
                    var expiry = string.Format("{0:D2} hours {1:D2} minutes", expiryTime.Hours, expiryTime.Minutes);
                    bool result = await helper.ShowConfirm("Activate Coupon ?", "Once activated, coupon will expire in " + expiry);
                    if (result == true)
                    {
                        AnalyticsHelper.LogEvent("ActivateCoupon", loyaltyInfo.LoyaltyCode);
                        await BusinessFacade.Instance.AcivateLoyaltyAsync();
                        // This starts the countdown only if the activation left the active loyalty
                        // with Redeemed status, because FillActivationTime returns early
                        // otherwise.
                        FillActivationTime();
                        QRCodeVisible = true;
                        // Reset so that an earlier CleanTimer call does not stop the new countdown
                        // on its first tick.
                        timerEnabled = true;
                        UpdateLoyaltyProperties();
                    }
                }
            }
            catch (Exception e)
            {
                AnalyticsHelper.LogException("Activate Coupon", e);
            }
        }

        /// <summary>
        /// timerEnabled is set first so that the timer started by FillActivationTime keeps running.
        /// Header3 turns the "&amp;#10;" line-feed entity into real line breaks, while CouponName
        /// keeps the raw text.
        /// </summary>
        public void FillProperties()
        {
            timerEnabled = true;
            Header1 = loyaltyInfo.FormattedDateDwallet;
            Header3 = loyaltyInfo.CouponName.Replace("&#10;", Environment.NewLine);
            Description = loyaltyInfo.CouponDwalletDescription;
            Image2 = loyaltyInfo.CouponDwalletImage;
            CouponName = loyaltyInfo.CouponName;
            CouponColor = loyaltyInfo.CouponExpiryColor;
            Activationtime = loyaltyInfo.ActivationTime;
            ExpiryDate = loyaltyInfo.ExpiryDate.ToString();
            FillActivationTime();
            Termsandconditions = loyaltyInfo.TermsConditions;

        }

        /// <summary>
        /// An expired coupon only hides the activate control and leaves QR visibility unchanged.
        /// Otherwise the QR code shows for redeemed coupons, and activation is offered whenever
        /// ActivationTime has text.
        /// </summary>
        public async void UpdateLoyaltyProperties()
        {
            LoyaltyCode = loyaltyInfo.LoyaltyCode;
            if (loyaltyInfo.ExpiryDate < DateTime.Now)
            {
                ActivateVisible = false;
                return;
            }
            QRCodeVisible = loyaltyInfo.Status == LoyaltyStatus.Redeemed;
            ActivateVisible = !String.IsNullOrEmpty(loyaltyInfo?.ActivationTime) ? true : false;
        }

        /// <summary>
        /// Does not hide anything; the running timer sees the flag on its next tick and stops.
        /// </summary>
        public void CleanTimer()
        {
            timerEnabled = false;
        }

        /// <summary>
        /// Each call that passes the Redeemed check starts another independent one-second timer.
        /// </summary>
        public void FillActivationTime()
        {
            if (BusinessFacade.Instance.ActiveLoyalty.Status != LoyaltyStatus.Redeemed)
                return;
            Device.StartTimer(new TimeSpan(0, 0, 1), () =>
            {
                couponActiveTime = BusinessFacade.Instance.ActiveLoyalty.ExpiryDate.Subtract(DateTime.Now);
                // Returning true schedules the next tick. For example, 1 hour 5 minutes 9 seconds
                // left shows "01:05:09". The text is set on the main thread because the timer
                // callback is not guaranteed to run there.
                if (couponActiveTime.TotalSeconds > 0 && timerEnabled)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Activationtime = string.Format("{0:D2}:{1:D2}:{2:D2}", couponActiveTime.Hours, couponActiveTime.Minutes, couponActiveTime.Seconds);
                    });

                    return true;
                }

                // Once expired, the QR code is hidden and the popup is closed. If the timer was
                // stopped through CleanTimer with time still left, the view is left as it is.
                if (couponActiveTime.TotalSeconds <= 0)
                {
                    QRCodeVisible = false;
                    PopupNavigation.Instance.PopAsync(true);
                }
                return false;
            });

        }

    }
}
