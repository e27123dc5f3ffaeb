using System;
using System.Globalization;
using Xamarin.Forms;

namespace _melleTix.MobileApp.Views.Converters
{
    /// <summary>
    /// Turns a hex colour from the server, such as "#D60291", into a Color.
    /// </summary>
    public class StringToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value as string) ? Color.Default : Color.FromHex((string)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
