/*
 * Tabbed root page whose content comes from its XAML markup, with the tab bar moved to the bottom
 * of the screen on Android.
 */
using System;
using System.Collections.Specialized;
using _melleTix.MobileApp.Views;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

using Page = Xamarin.Forms.Page;
using TabbedPage = Xamarin.Forms.TabbedPage;

namespace _melleTix.MobileApp
{
    public partial class MainPage : TabbedPage
    {
        public MainPage()
        {
            InitializeComponent();
            // This is an Android-only setting that other platforms ignore; it is set in the
            // constructor because placement is fixed once the page is first shown.
            this.On<Android>().SetToolbarPlacement(ToolbarPlacement.Bottom);
        }
        private void TabbedPage_PagesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
                                
        }

        private void TabbedPage_CurrentPageChanged(object sender, EventArgs e)
        {

        }
    }
}
