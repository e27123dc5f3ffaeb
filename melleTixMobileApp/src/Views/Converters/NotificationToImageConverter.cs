/*
 * Takes a bound NotificationItem's Image string and passes it to
 * StringToImageSourceConverter.ToImageSource, so an absolute address and a file name are each
 * loaded the right way.
 */
using System;
using System.Globalization;
using MobileApp.Core.Models;
using Xamarin.Forms;

namespace _melleTix.MobileApp.Views.Converters
{
    /// <summary>
    /// Shows a notification's own image.
    /// </summary>
    public class NotificationToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value, or one that is not a NotificationItem, passes null on, which gives a
            // null source.
            return StringToImageSourceConverter.ToImageSource((value as NotificationItem)?.Image);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
