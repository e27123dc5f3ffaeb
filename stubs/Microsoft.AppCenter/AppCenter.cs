// Stand-in for the App Center analytics service (Microsoft.AppCenter, .Analytics, .Crashes), which
// cannot be reached from here: it writes what it is sent to the console and keeps the errors.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        static readonly Guid installId = Guid.NewGuid();

        public static void Start(string appSecret, params Type[] services)
        {
            Console.WriteLine("[appcenter] start " + string.Join(", ", services.Select(service => service.Name)));
        }

        public static Task<Guid?> GetInstallIdAsync()
        {
            return Task.FromResult<Guid?>(installId);
        }

        internal static void Write(string kind, string name, IDictionary<string, string> properties)
        {
            var values = properties == null ? "" : string.Join(", ", properties.Select(item => item.Key + "=" + item.Value));
            Console.WriteLine($"[appcenter] {kind} {name} {values}");
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            AppCenter.Write("event", name, properties);
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        static readonly System.Collections.Concurrent.ConcurrentQueue<string> errors = new System.Collections.Concurrent.ConcurrentQueue<string>();

        /// <summary>
        /// The handled errors sent, oldest first, each as its Message property and exception type.
        /// </summary>
        public static string[] Errors => errors.ToArray();

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            string message = null;
            properties?.TryGetValue("Message", out message);
            errors.Enqueue(message + ": " + exception.GetType().Name);
            AppCenter.Write("error", exception.GetType().Name, properties);
        }
    }
}
