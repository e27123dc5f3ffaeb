// Stand-in for the Android device and its API (Mono.Android and AndroidX), which cannot run here:
// only the members the app's Android head calls. It draws nothing. The main looper runs posted work
// in order on one thread, as the device's main thread does; network state comes from the stand-in
// device of Xamarin.Essentials.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Xamarin.Essentials;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public enum BuildVersionCodes
    {
        O = 26,
        Q = 29
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// This stub always reports API level 29 (Q), whereas on Android it is the API level of
            /// the device.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }

    /// <summary>
    /// The main thread's message loop: Loop runs posted work in order on the calling thread, with
    /// a synchronization context that brings awaits back to it, until Quit.
    /// </summary>
    public sealed class Looper
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        public static Looper MainLooper { get; } = new Looper();

        public Thread Thread { get; private set; }

        public bool IsCurrentThread => Thread == Thread.CurrentThread;

        /// <summary>
        /// Queues work for the main thread; once the looper has quit, work is dropped and this is false.
        /// </summary>
        public bool Post(Action action)
        {
            try
            {
                queue.Add(action);
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// This stub only closes the queue, so work already posted still runs before Loop returns.
        /// Android's Looper.quit stops without handling pending messages.
        /// </summary>
        public void Quit() => queue.CompleteAdding();

        public static void Loop()
        {
            var looper = MainLooper;
            looper.Thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new LooperContext(looper));
            foreach (var action in looper.queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    // This stub prints the exception and keeps looping, unlike Android, where an
                    // uncaught exception on the main thread ends the app.
                    Console.Error.WriteLine("[android] uncaught on the main thread: " + e);
                }
            }
        }

        sealed class LooperContext : SynchronizationContext
        {
            readonly Looper looper;

            public LooperContext(Looper looper) => this.looper = looper;

            public override void Post(SendOrPostCallback callback, object state) => looper.Post(() => callback(state));

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}

namespace Android.Content
{
    public abstract class Context
    {
        public const string ConnectivityService = "connectivity";
        public const string NotificationService = "notification";

        /// <summary>
        /// In this stub only the connectivity and notification names give a service, and each call
        /// gives a new object. Any other name gives null, where Android returns its service for
        /// every known name.
        /// </summary>
        public virtual object GetSystemService(string name)
        {
            switch (name)
            {
                case ConnectivityService:
                    return new Android.Net.ConnectivityManager();
                case NotificationService:
                    return new Android.App.NotificationManager();
                default:
                    return null;
            }
        }
    }

    public class Intent
    {
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenLayout = 256,
        UiMode = 512,
        ScreenSize = 1024,
        SmallestScreenSize = 2048
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}

namespace Android.Net
{
    public class ConnectivityManager
    {
        public NetworkInfo ActiveNetworkInfo =>
            StandInDevice.NetworkAccess == NetworkAccess.None || StandInDevice.NetworkAccess == NetworkAccess.Unknown ? null : new NetworkInfo();
    }

    public class NetworkInfo
    {
        /// <summary>
        /// The stand-in device's networks are connected as soon as it has them.
        /// </summary>
        public bool IsConnected => true;
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(byte r, byte g, byte b, byte a = 255)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public static Color Black => new Color(0, 0, 0);
        public static Color Gray => new Color(136, 136, 136);
        public static Color White => new Color(255, 255, 255);
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Android.Graphics.Color color) => Color = color;

        public Android.Graphics.Color Color { get; }
    }
}

namespace Android.Widget
{
    public class EditText
    {
        public Android.Graphics.Color TextColor { get; private set; }
        public Android.Graphics.Color HintTextColor { get; private set; }
        public Android.Graphics.Drawables.Drawable Background { get; set; }

        public void SetTextColor(Android.Graphics.Color color) => TextColor = color;
        public void SetHintTextColor(Android.Graphics.Color color) => HintTextColor = color;
    }
}

namespace Android.Views
{
    public enum WindowFeatures
    {
        ActionBar = 8
    }

    public class Window
    {
        /// <summary>
        /// This stub always returns true. On Android, requestFeature can return false, and it
        /// throws once content has been set.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId) => true;

        /// <summary>
        /// Does nothing in this stub; on Android it colours the system status bar.
        /// </summary>
        public void SetStatusBarColor(Android.Graphics.Color color)
        {
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool UsesCleartextTraffic { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Application : Context
    {
        public Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
            Context = this;
        }

        public static Context Context { get; private set; }

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : Context
    {
        public Window Window { get; } = new Window();

        public Intent Intent { get; set; } = new Intent();

        public virtual void SetTheme(int resid)
        {
        }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }
    }

    /// <summary>
    /// What the system uses to drive an activity's life cycle.
    /// </summary>
    public class Instrumentation
    {
        public virtual void CallActivityOnCreate(Activity activity, Bundle icicle)
        {
            activity.OnCreate(icicle);
        }
    }

    public enum NotificationImportance
    {
        None = 0,
        Min = 1,
        Low = 2,
        Default = 3,
        High = 4
    }

    public class NotificationChannel
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        public string Description { get; set; }
    }

    public class NotificationManager
    {
        /// <summary>
        /// This stub only prints the id and registers nothing, unlike Android, which keeps the
        /// channel for later notifications.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
            Console.WriteLine("[android] notification channel " + channel.Id);
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatDelegate
    {
        public const int ModeNightNo = 1;

        public static int DefaultNightMode { get; set; }

        public int LocalNightMode { get; private set; }

        public void SetLocalNightMode(int mode) => LocalNightMode = mode;
    }

    public class AppCompatActivity : Android.App.Activity
    {
        public AppCompatDelegate Delegate { get; } = new AppCompatDelegate();
    }
}
