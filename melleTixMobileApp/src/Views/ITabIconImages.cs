/*
 * Contract for a tab's icon, with separate images for its normal and selected states.
 */
using Xamarin.Forms;

namespace _melleTix.MobileApp.Views
{
    public interface ITabIconImages
    {
        ImageSource IconImageSource { get; set; }

        ImageSource SelectedIconImageSource { get; set; }
    }
}
