/*
 * Empty view model for the notification opt-in page; it adds no state beyond BaseViewModel.
 */
using MobileApp.Core;
using MobileApp.Core.Helpers.Abstraction;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace _melleTix.MobileApp.ViewModels
{
    class SayYesToNotificationPageViewModel : BaseViewModel
    {
        public SayYesToNotificationPageViewModel()
        {
            
        }
        

    }
}
