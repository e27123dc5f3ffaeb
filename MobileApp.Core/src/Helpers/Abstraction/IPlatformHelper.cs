/*
 * Per-platform services: OS and form-factor names, awaitable alert and yes/no confirm dialogs, and
 * a synchronous network check.
 */
using System.Threading.Tasks;
namespace MobileApp.Core.Helpers.Abstraction
{
    public interface IPlatformHelper
    {
        string GetPlatformOS();
        string GetDeviceFormFactor();
        Task ShowAlert(string Header, string message);
        Task<bool> ShowConfirm(string Header, string message);
        bool CheckNetworkConnectivity();
    }
}
