/*
 * Application-level startup that runs before any activity: it forces light mode for the whole
 * process and then sets up Azure push notifications. The channel defaults are set before
 * Initialize so the manager can use them on Android Oreo and later. A failed initialization is
 * logged and startup still goes on. Two handlers then pass push events to the shared business
 * facade: a received notification marks the notification status, and a refreshed token is saved.
 */
using System;
using _melleTix.MobileApp.Helpers;
using AndroidX.AppCompat.App;
using Plugin.AzurePushNotification;

namespace _melleTix.MobileApp.Droid
{
    [global::Android.App.ApplicationAttribute(UsesCleartextTraffic = true)]
    public class LoyaltyApplication : global::Android.App.Application
    {
        /// <summary>
        /// Created in OnCreate before the handlers that capture it are attached.
        /// </summary>
        private AnalyticsHelper helper;

        public LoyaltyApplication(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // This applies to the whole process, so every activity starts in light mode whatever
            // the system setting is.
            global::AndroidX.AppCompat.App.AppCompatDelegate.DefaultNightMode = AppCompatDelegate.ModeNightNo;

            helper = new AnalyticsHelper();

            // Set a notification channel for Android Oreo and above
            if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.O)
            {
                AzurePushNotificationManager.DefaultNotificationChannelId = "DefaultChannel";
                AzurePushNotificationManager.DefaultNotificationChannelName = "General";
            }

            // Catching here lets the event handlers below be attached even when initialization
            // throws.
            try
            {
                AzurePushNotificationManager.Initialize(this, "<notification-hub-connection-string>", "<notification-hub-name>", false, true, true);
                AzurePushNotificationManager.IconResource = Resource.Mipmap.icon;
            }
            catch (Exception ex)
            {
                helper.LogException("InitializeNotification", ex);
            }
            
            CrossAzurePushNotification.Current.OnNotificationReceived += async (s, p) =>
            {
                await global::MobileApp.Core.BusinessFacade.Instance.UpdateNotificationStatus(true);
            };

            CrossAzurePushNotification.Current.OnTokenRefresh += async (s, p) =>
            {
                try
                {
                    global::MobileApp.Core.BusinessFacade.Instance.SavePushNotificationToken(p.Token, true);
                }
                catch (Exception ex)
                {
                    helper.LogException("TokenInitialization", ex);
                }
            };
        }
    }
}
