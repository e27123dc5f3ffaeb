using System;
using System.Globalization;
using Xamarin.Forms;

namespace _melleTix.MobileApp.Views.Converters
{
    /// <summary>
    /// Colours a tab's label: the app's pink when the tab is selected, grey otherwise.
    /// </summary>
    public class SelectionToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool selected && selected ? Color.FromHex("#E11392") : Color.FromHex("#959393");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
