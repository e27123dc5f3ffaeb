// Stand-ins for the Android side of plug-ins that no registry serves here: the Android init calls
// of Rg.Plugins.Popup, Xamarin.Essentials, ZXing.Net.Mobile and FFImageLoading, the Azure push
// notification plug-in with the push service behind it, and the AndHUD progress overlay, which is
// printed instead of drawn.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        public static void Init(Context context, Bundle bundle)
        {
        }
    }
}

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>
        /// Each start of the activity is a launch of the app for VersionTracking.
        /// </summary>
        public static void Init(Activity activity, Bundle bundle)
        {
            VersionTracking.Track();
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
        }
    }
}

namespace ZXing.Net.Mobile.Forms.Android
{
    public static class Platform
    {
        public static void Init()
        {
        }
    }
}

namespace FFImageLoading.Forms.Platform
{
    public static class CachedImageRenderer
    {
        public static void Init(bool? enableFastRenderer)
        {
        }

        public static void InitImageViewHandler()
        {
        }
    }
}

namespace Plugin.AzurePushNotification
{
    public class AzurePushNotificationTokenEventArgs : EventArgs
    {
        public AzurePushNotificationTokenEventArgs(string token) => Token = token;

        public string Token { get; }
    }

    public class AzurePushNotificationDataEventArgs : EventArgs
    {
        public AzurePushNotificationDataEventArgs(IDictionary<string, object> data) => Data = data;

        public IDictionary<string, object> Data { get; }
    }

    /// <summary>
    /// The push service as the app sees it; Deliver* are what the service does.
    /// </summary>
    public class AzurePushNotification
    {
        public event EventHandler<AzurePushNotificationTokenEventArgs> OnTokenRefresh;
        public event EventHandler<AzurePushNotificationDataEventArgs> OnNotificationReceived;

        public void DeliverToken(string token)
        {
            Console.WriteLine("[push] token " + token);
            OnTokenRefresh?.Invoke(this, new AzurePushNotificationTokenEventArgs(token));
        }

        public void DeliverNotification(IDictionary<string, object> data)
        {
            Console.WriteLine("[push] notification " + string.Join(", ", data));
            OnNotificationReceived?.Invoke(this, new AzurePushNotificationDataEventArgs(data));
        }
    }

    public static class CrossAzurePushNotification
    {
        public static AzurePushNotification Current { get; internal set; } = new AzurePushNotification();
    }

    public static class AzurePushNotificationManager
    {
        public static string DefaultNotificationChannelId { get; set; }
        public static string DefaultNotificationChannelName { get; set; }
        public static int IconResource { get; set; }

        /// <summary>
        /// Starts a new connection to the push service, with no handlers yet.
        /// </summary>
        public static void Initialize(Context context, string notificationHubConnectionString, string notificationHubPathName, bool resetToken, bool createDefaultNotificationChannel, bool autoRegistration)
        {
            CrossAzurePushNotification.Current = new AzurePushNotification();
        }

        public static void ProcessIntent(Activity activity, Intent intent, bool enableDelayedResponse)
        {
        }
    }
}

namespace AndroidHUD
{
    public enum MaskType
    {
        None = 1,
        Clear,
        Black
    }

    public class AndHUD
    {
        public static AndHUD Shared { get; } = new AndHUD();

        public void Show(Context context, string status = null, int progress = -1, MaskType maskType = MaskType.Black, TimeSpan? timeout = null)
        {
            Console.WriteLine($"[hud] {status} {(progress < 0 ? "" : progress + "%")}");
        }

        public void Dismiss(Context context = null)
        {
            Console.WriteLine("[hud] dismissed");
        }
    }
}
