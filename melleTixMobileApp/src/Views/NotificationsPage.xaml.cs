/*
 * Code-behind for a page whose appearing handler tells its bound notifications view model to fetch
 * notifications.
 */
using _melleTix.MobileApp.ViewModels;
using Microsoft.AppCenter.Analytics;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace _melleTix.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationsPage : BasePage
    {
        public NotificationsPage()
        {
            InitializeComponent();
        }

        private void BasePage_Appearing(object sender, EventArgs e)
        {
            // BindingContext must be a NotificationsViewModel, or the as-cast yields null and the
            // next call throws.
            NotificationsViewModel viewModel = BindingContext as NotificationsViewModel;
            viewModel.GetNotification();
        }
    }
}
