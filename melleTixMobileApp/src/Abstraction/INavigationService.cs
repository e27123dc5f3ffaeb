/*
 * Declares the navigation contract for view models: open a page by view-model name, optionally
 * with a parameter or a tab-style stack reset, go back, or return to the root page.
 */
using System.Threading.Tasks;

namespace _melleTix.MobileApp.Abstraction
{
    public interface INavigationService
    {
        Task NavigateTo(string viewModelName);

        Task NavigateTo<T>(string viewModelName, T parameter, bool tabNavigation = false);

        Task NavigateTo(string viewModelName, bool tabNavigation = false);

        Task NavigateBack();

        Task NavigateToHome();
    }
}
