/*
 * Hosts the Xamarin.Forms app as the launcher activity, locked to portrait, and passes
 * notification intents to the Azure push manager. OnCreate replaces the splash theme with the main
 * theme and forces light mode. It then initializes each plugin before Forms loads the App.
 * ProcessIntent runs last for the launch intent, and again for any intent delivered later through
 * OnNewIntent. Permission results go to Xamarin.Essentials first and then to the base handler.
 */
using System.Drawing;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;
using FFImageLoading.Forms.Platform;
using Plugin.AzurePushNotification;
using Xamarin.Forms.Platform.Android;

namespace _melleTix.MobileApp.Droid
{
    /// <summary>
    /// The listed configuration changes, such as rotation, resizing and dark-mode switches, are
    /// delivered to the running activity instead of restarting it, so the loaded Forms app is not
    /// recreated.
    /// </summary>
    [Activity(Label = "bradeVio", Icon = "@mipmap/icon2", Theme = "@style/splashscreen", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : FormsAppCompatActivity
    {
        const int RequestLocationId = 0;
        readonly string[] LocationPermissions =
        {
            Android.Manifest.Permission.AccessCoarseLocation,
            Android.Manifest.Permission.AccessFineLocation
        };

        App xamarinApp;

        protected override void OnCreate(Bundle bundle)
        {
            // Window features must be requested before any content is set, so this comes ahead of
            // base.OnCreate.
            Window.RequestFeature(Android.Views.WindowFeatures.ActionBar);

            // The activity is declared with the splash theme so that it shows during startup.
            // Switching to the main theme before base.OnCreate makes the inflated UI use the main
            // theme.
            base.SetTheme(Resource.Style.MainTheme);
            base.OnCreate(bundle);

            // This covers this activity only, on top of the process-wide default set in the
            // application class.
            Delegate.SetLocalNightMode(AppCompatDelegate.ModeNightNo);

            Window.SetStatusBarColor(Android.Graphics.Color.White);

            Xamarin.FormsMaps.Init(this, bundle);
            Rg.Plugins.Popup.Popup.Init(this, bundle);
            Xamarin.Essentials.Platform.Init(this, bundle);

            // Forms reads its flags during Init, so the experimental Expander is only enabled when
            // this call comes before Forms.Init.
            Xamarin.Forms.Forms.SetFlags("Expander_Experimental");
            Xamarin.Forms.Forms.Init(this, bundle);
            ZXing.Net.Mobile.Forms.Android.Platform.Init();

            //Initialize FFImageLoading
            CachedImageRenderer.Init(true);
            CachedImageRenderer.InitImageViewHandler();

            xamarinApp = new App();
            // LoadApplication must follow every Init call above, because the App's pages depend on
            // those platforms.
            LoadApplication(xamarinApp);

            // Handles a notification that launched the activity, after the app is loaded.
            AzurePushNotificationManager.ProcessIntent(this, Intent, true);
        }

        /// <summary>
        /// Intents sent to an instance that already exists arrive here rather than in OnCreate, so
        /// they are processed the same way.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            AzurePushNotificationManager.ProcessIntent(this, intent, true);
        }

        void CreateNotificationChannel()
        {
            if (global::Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                string CHANNEL_ID = "JordanBlake";
                string CHANNEL_NAME = "JordanBlake";
                string CHANNEL_DESC = string.Empty;
                NotificationChannel channel = new NotificationChannel(CHANNEL_ID, CHANNEL_NAME, NotificationImportance.Default)
                {
                    Description = CHANNEL_DESC
                };
                NotificationManager notificationManager = (NotificationManager)this.GetSystemService(Android.Content.Context.NotificationService);
                notificationManager.CreateNotificationChannel(channel);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Essentials needs this result to complete its own pending permission requests. The
            // base handler is called after it.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            System.Console.WriteLine("Requested Permission {0} Permission Id - {1}", string.Join(",", permissions), requestCode);

            switch (requestCode)
            {
                case RequestLocationId:
                    {
                        if (grantResults.Length == 1)
                        {
                            Android.Content.PM.Permission status = grantResults[0];
                        }
                    }
                    break;
                default:
                    // Other request codes have already reached the base handler above.
                    break;
            }
        }
    }
}
