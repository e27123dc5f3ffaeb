/*
 * Registration payload that BusinessFacade fills with platform details and tokens before sending.
 */
namespace MobileApp.Core.Models
{
    public class AppInfo
    {
        public string PushToken { get; set; }
        public string DeviceOS { get; set; }
        public string DeviceType { get; set; }
        public string AppToken { get; set; }
    }
}
