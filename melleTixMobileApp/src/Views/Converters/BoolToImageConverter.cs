/*
 * Loads one of two image file names set on the converter with ImageSource.FromFile. Only a boxed
 * bool true picks SelectedImage; null or any other value gives NonSelectedImage. Converting back
 * throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace _melleTix.MobileApp.Views.Converters
{
    /// <summary>
    /// Picks the tab icon: SelectedImage for true, NonSelectedImage otherwise.
    /// </summary>
    public class BoolToImageConverter : IValueConverter
    {
        public string SelectedImage { get; set; }
        public string NonSelectedImage { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ImageSource.FromFile(value is bool selected && selected ? SelectedImage : NonSelectedImage);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
