using Xamarin.Forms;
using System.Threading.Tasks;
using _melleTix.MobileApp.ViewModels;

namespace _melleTix.MobileApp.Abstraction
{
    public interface INavigationService
    {
        Task NavigateTo(string viewModelName);
        Task NavigateTo(string viewModelName, bool tabNavigation = false);
        Task NavigateTo<T>(string viewModelName,T Parameter,bool tabNavigation = false);
        Task NavigateBack();
        Task NavigateToHome();
    }
}
