// Stand-in for what Android does to start the app, no more: on the main thread it creates
// LoyaltyApplication and calls OnCreate, creates MainActivity and calls OnCreate with a Bundle,
// then the push service hands over a push token (CrossAzurePushNotification's OnTokenRefresh).
// The main loop runs until standard input closes.
using System;
using System.Threading;
using System.Threading.Tasks;
using _melleTix.MobileApp.Droid;
using Android.App;
using Android.OS;
using Android.Runtime;
using Plugin.AzurePushNotification;

namespace Launcher
{
    public static class AndroidStart
    {
        public static Task<MainActivity> Launch(string pushToken)
        {
            var launched = new TaskCompletionSource<MainActivity>();
            Looper.MainLooper.Post(() =>
            {
                try
                {
                    new LoyaltyApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
                    var activity = new MainActivity();
                    new Instrumentation().CallActivityOnCreate(activity, new Bundle());
                    CrossAzurePushNotification.Current.DeliverToken(pushToken);
                    launched.SetResult(activity);
                }
                catch (Exception e)
                {
                    launched.SetException(e);
                }
            });
            return launched.Task;
        }

        static void Main()
        {
            Launch("device-" + Guid.NewGuid().ToString("N"));
            new Thread(() =>
            {
                while (Console.ReadLine() != null)
                {
                }
                Looper.MainLooper.Quit();
            }) { IsBackground = true }.Start();
            Looper.Loop();
        }
    }
}
