namespace MobileApp.Core.Helpers
{
	/// <summary>
	/// Analytics constants will help uniquely identify your application during authentication calls
	/// providing additional metrics to the application. For Android, go to: 
	/// https://www.visualstudio.com/app-center/properties/{account}/{project}/Android/builds
	/// For iOS, go to:
	/// https://www.visualstudio.com/app-center/properties/{account}/{project}/iOS/builds
	/// </summary>
	public static class AnalyticsConstants
	{
		/// <summary>
		/// App secrets for analytics, one per platform, as described in the summary above.
		/// </summary>
		public const string Android = "{YOUR_ANDROID_APP_SECRET}";
		public const string iOS = "{YOUR_IOS_APP_SECRET}";
	}
}
