/*
 * Navigation page that exposes its page icon through ITabIconImages and stores a second,
 * selected-state icon.
 */
using Xamarin.Forms;

namespace _melleTix.MobileApp.Views
{
  public class BaseNavigationPage : NavigationPage, ITabIconImages
  {
    /// <summary>
    /// Forwards to the inherited IconImageSource, so a set through the interface changes this
    /// page's own icon.
    /// </summary>
    ImageSource ITabIconImages.IconImageSource { get => IconImageSource; set => IconImageSource = value; }

    public ImageSource SelectedIconImageSource { get; set; }

    public BaseNavigationPage()
    {
    }

    public BaseNavigationPage(Page rootPage) : base(rootPage)
    {
    }
  }
}
