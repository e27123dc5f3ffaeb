using Android.Content;
using Android.Net;
using _melleTix.MobileApp.Droid;
using _melleTix.MobileApp.Contracts;

[assembly: Xamarin.Forms.Dependency(typeof(CellularNetworkService))]
namespace _melleTix.MobileApp.Droid
{
    /// <summary>
    /// The assembly Dependency attribute lets DependencyService resolve this for
    /// IInternetConnectionService.
    /// </summary>
    class CellularNetworkService : IInternetConnectionService
    {
        public bool IsInternetConnectionAvailable()
        {
            ConnectivityManager connectivityManager = (ConnectivityManager)Android.App.Application.Context.GetSystemService(Context.ConnectivityService);
            NetworkInfo activeConnection = connectivityManager.ActiveNetworkInfo;
            // A null ActiveNetworkInfo means no active network; one still connecting or already
            // disconnected does not count as available.
            return activeConnection != null && activeConnection.IsConnected;
        }
    }
}
