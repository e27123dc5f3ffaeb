/*
 * View model for the location permission prompt. The permission command checks
 * location-when-in-use access, asks for it if it is not already granted, and navigates according
 * to the final status. The "not now" command goes straight to the deals page without asking.
 */
using MobileApp.Core;
using MobileApp.Core.Helpers.Abstraction;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace _melleTix.MobileApp.ViewModels
{
    public class ShareYourLocationViewModel : BaseViewModel
    {
        public Command NotNowClickCommand { get; private set; }
        public Command PermissionCheckCommand { get; private set; }
        private readonly IPlatformHelper helper;
        public string homeImage;
        public string HomeImage
        {
            get { return homeImage; }
            set => SetProperty(ref homeImage, value);
        }
        public ShareYourLocationViewModel()
        {

            helper = new Helpers.PlatformHelper();
            PermissionCheckCommand = new Command(CheckLocationPermisssionMethod);
            NotNowClickCommand = new Command(async () => await PageNavigator.NavigateTo("TakeMeToDealsViewModel"));
        }

       
        /// <summary>
        /// Runs as async void from a command, so any failure from the permission API or from
        /// navigation is caught and logged here.
        /// </summary>
        public async void CheckLocationPermisssionMethod()
        {
            try
            {
                var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
                // Otherwise the answer to the request decides, so the page navigates once.
                if (status != PermissionStatus.Granted)
                    status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                await PermissionStatusMethod(status);
            }
            catch (Exception e)
            {
                AnalyticsHelper.LogException("Permission Access check", e);
            }
        }

        /// <summary>
        /// Granted goes on to the deals page, and Denied reopens this same prompt page. Any other
        /// status, such as Unknown, Disabled or Restricted, returns a completed task and stays on
        /// the current page.
        /// </summary>
        public Task PermissionStatusMethod(PermissionStatus status)
        {
            if (status == PermissionStatus.Granted)
                return PageNavigator.NavigateTo("TakeMeToDealsViewModel");

            else if (status == PermissionStatus.Denied)
                return PageNavigator.NavigateTo("ShareYourLocationViewModel");
            else

                return Task.CompletedTask;

        }

    }
}
