/*
 * Copies the latitude and longitude of a bound GeoLocation into a Xamarin.Forms.Maps Position, in
 * one direction only.
 */
using System;
using System.Globalization;
using MobileApp.Core.Models;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace _melleTix.MobileApp.Views.Converters
{
    /// <summary>
    /// Places a store's map pin: the Core's GeoLocation becomes a map Position.
    /// </summary>
    public class GeoLocationToPositionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var location = value as GeoLocation;
            // A null value or one of another type gives default(Position), which is latitude 0 and
            // longitude 0, not null.
            return location == null ? default(Position) : new Position(location.Latitude, location.Longitude);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
