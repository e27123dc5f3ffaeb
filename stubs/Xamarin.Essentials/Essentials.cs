// Stand-in for Xamarin.Essentials: only the members the app calls, answered by a stand-in device.
// The served package's netstandard build throws for every device call, and there is no Android
// device here. Network access, permission answers and the location are the device's state, which a
// test or the launcher sets; what the device is asked to open or dial is recorded and printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// State of the stand-in device.
    /// </summary>
    public static class StandInDevice
    {
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;

        /// <summary>
        /// The location permission as it stands; a request sets it to PermissionAnswer.
        /// </summary>
        public static PermissionStatus LocationPermission { get; set; } = PermissionStatus.Unknown;

        /// <summary>
        /// What the user answers when the app asks for the location permission.
        /// </summary>
        public static PermissionStatus PermissionAnswer { get; set; } = PermissionStatus.Granted;

        public static Location Location { get; set; } = new Location(34.0522, -118.2437);

        static readonly List<string> opened = new List<string>();

        /// <summary>
        /// What the app asked the device to open or dial, oldest first.
        /// </summary>
        public static string[] Opened
        {
            get { lock (opened) return opened.ToArray(); }
        }

        internal static void Open(string what)
        {
            lock (opened) opened.Add(what);
            Console.WriteLine("[device] open " + what);
        }
    }

    public static class VersionTracking
    {
        static bool? isFirstLaunchEver;

        /// <summary>
        /// Reads and leaves the first-launch marker in the app's data folder.
        /// </summary>
        public static void Track()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            var marker = Path.Combine(folder, "versiontracking.launched");
            isFirstLaunchEver = !File.Exists(marker);
            File.WriteAllText(marker, DateTime.Now.ToString("o"));
        }

        public static bool IsFirstLaunchEver
        {
            get
            {
                if (isFirstLaunchEver == null)
                    Track();
                return isFirstLaunchEver.Value;
            }
        }
    }

    public sealed class DevicePlatform
    {
        readonly string name;
        DevicePlatform(string name) => this.name = name;
        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public override string ToString() => name;
    }

    public sealed class DeviceIdiom
    {
        readonly string name;
        DeviceIdiom(string name) => this.name = name;
        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");
        public override string ToString() => name;
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
    }

    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => StandInDevice.NetworkAccess;
    }

    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Disabled,
        Granted,
        Restricted
    }

    public static class Permissions
    {
        public abstract class BasePermission
        {
        }

        public class LocationWhenInUse : BasePermission
        {
        }

        public class LocationAlways : BasePermission
        {
        }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new()
        {
            return Task.FromResult(StandInDevice.LocationPermission);
        }

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new()
        {
            StandInDevice.LocationPermission = StandInDevice.PermissionAnswer;
            Console.WriteLine("[device] " + typeof(TPermission).Name + " permission: " + StandInDevice.LocationPermission);
            return Task.FromResult(StandInDevice.LocationPermission);
        }
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public static class Geolocation
    {
        public static Task<Location> GetLocationAsync()
        {
            return Task.FromResult(StandInDevice.Location);
        }
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(Location location, MapLaunchOptions options)
        {
            StandInDevice.Open($"map {location.Latitude},{location.Longitude} {options?.Name}");
            return Task.CompletedTask;
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            StandInDevice.Open(uri.ToString());
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            StandInDevice.Open("tel:" + number);
        }
    }
}
