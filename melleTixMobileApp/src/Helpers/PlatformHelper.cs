/*
 * Wraps device services from Xamarin.Essentials and Xamarin.Forms behind IPlatformHelper, each
 * method a thin call with no shared state, so calls can come in any order. Dialogs go through the
 * current main page. The location lookup checks two permissions before reading the position, and
 * falls back to one fixed point when neither is granted or any step throws.
 */
using System;
using MobileApp.Core.Helpers.Abstraction;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace _melleTix.MobileApp.Helpers
{
    public class PlatformHelper : IPlatformHelper
    {
        public string GetDeviceFormFactor()
        {
            // Idiom name as text, for example Phone or Tablet.
            return DeviceInfo.Idiom.ToString();
        }

        public string GetPlatformOS()
        {
            // Platform name as text, for example Android or iOS.
            return DeviceInfo.Platform.ToString();
        }
        public Task ShowAlert(string Header, string message)
        {
            // Needs Application.Current.MainPage to be set.
            return Application.Current.MainPage.DisplayAlert(Header, message, "Ok");
        }

        public Task<bool> ShowConfirm(string Header, string message)
        {
            // True when the user taps Yes.
            return Application.Current.MainPage.DisplayAlert(Header, message, "Yes", "No");
        }

        public async Task<Location> GetCustomerLocation()
        {
            try
            {
                // Both statuses are only read here; checking never prompts the user.
                var location_access = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
                var location_secondary_access = await Permissions.CheckStatusAsync<Permissions.LocationAlways>();
                // Either permission is enough to read the device location.
                if (location_access == PermissionStatus.Granted || location_secondary_access == PermissionStatus.Granted)
                {
                    // Any exception from this read, as from the checks above, goes to the catch,
                    // which returns the same fixed point.
                    return await Geolocation.GetLocationAsync();
                }
                // Without location permission this fixed point is returned, so callers always get
                // a location.
                return new Location(34.0149, -118.18867);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in getting location {0}", ex);
                return new Location(34.0149, -118.18867);
            }

        }

        public async Task LoadMaps(double latitude, double longitude, string name) 
        {
            var location = new Location(latitude, longitude);
            // Name labels the pin shown in the maps app.
            var options = new MapLaunchOptions { Name = name };
            try
            {
                await Map.OpenAsync(location, options);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// True only with full internet access.
        /// </summary>
        public bool CheckNetworkConnectivity()
        {
            var isOnline = false;
            var current = Connectivity.NetworkAccess;
            // Unknown, None, Local and ConstrainedInternet all leave isOnline false.
            if (current == NetworkAccess.Internet)
            {
                isOnline = true;
            }
            return isOnline;
        }

        public void ShowPhoneDialer(string number)
        {
            // The number is passed on as given, with no format check here.
            PhoneDialer.Open(number);
        }
    }
}
