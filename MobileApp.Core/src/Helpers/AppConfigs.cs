/*
 * Fixed key strings naming stored app settings; a value saved under one is found again only under
 * the same string.
 */
namespace MobileApp.Core.Helpers
{
    public static class AppConfigs
    {
        public  const string AppToken99="99AppToken";
        public  const string AppState = "AppState";
        public  const string LastDownloadDate = "LastDownloadDate";
        public  const string NotificationRecieved = "NotificationRecieved";
        public  const string PushToken = "PushToken";
    }
}
