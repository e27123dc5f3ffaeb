/*
 * Binds a string to an ImageSource. The static ToImageSource holds the logic so that other
 * converters share it.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace _melleTix.MobileApp.Views.Converters
{
    /// <summary>
    /// Turns an image address or a bundled file name into an ImageSource.
    /// </summary>
    public class StringToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ToImageSource(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        internal static ImageSource ToImageSource(string image)
        {
            // A null or empty string gives no image rather than a file lookup.
            if (string.IsNullOrEmpty(image))
                return null;
            // Only strings that parse as absolute URIs, such as an http address, go to FromUri. A
            // bare name like "logo.png" is not absolute, so it loads as a file.
            return Uri.TryCreate(image, UriKind.Absolute, out Uri address) ? ImageSource.FromUri(address) : ImageSource.FromFile(image);
        }
    }
}
