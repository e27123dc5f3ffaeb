/*
 * Sends custom events and handled exceptions to App Center Analytics and Crashes. Each event
 * carries the app token from BusinessFacade, the event code and the device's local time. Each
 * exception report carries an instance id fetched asynchronously in the constructor, along with
 * the message and stack trace.
 */
using MobileApp.Core.Helpers.Abstraction;
using System;
using System.Collections.Generic;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using MobileApp.Core;

namespace _melleTix.MobileApp.Helpers
{
    public class AnalyticsHelper : IAnalyticsHelper
    {
        private Guid instanceId;
        public AnalyticsHelper()
        {
            // The install id arrives in the background, and until the continuation runs,
            // instanceId keeps its default value. A null install id is replaced by a fresh random
            // Guid.
            AppCenter.GetInstallIdAsync().ContinueWith(async result =>
            {
                var installId = await result;
                instanceId = installId ?? Guid.NewGuid();
            });
        }
        public void LogEvent(string EventCategory, string data)
        {
            var appUsers = BusinessFacade.Instance.AppToken99;
            var eventAttributes = new Dictionary<string, string>
            {
                { "AppUser",appUsers },
                { "EventCode",  data },
                { "EventLocalTime", DateTime.Now.ToString("MM-dd-yyyy HH:mm:s") }
            };
            Analytics.TrackEvent(EventCategory, eventAttributes);
        }

        public void LogException(string data, Exception exception)
        {
            var properties = new Dictionary<string, string>
            {
                { "InstanceId", instanceId.ToString()},
                {"Message", data },
                { "Exception", exception.Message },
                { "ExceptionStackTrace", exception.StackTrace}
            };
            Crashes.TrackError(exception, properties);
        }
    }
}
