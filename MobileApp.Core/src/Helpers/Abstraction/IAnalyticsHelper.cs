/*
 * Declares how the app logs categorized analytics events and exceptions with context.
 */
using System;

namespace MobileApp.Core.Helpers.Abstraction
{
   public interface IAnalyticsHelper
    {
        void LogEvent(string EventCategory, string data);
        void LogException(string data, Exception exception);
    }
}
