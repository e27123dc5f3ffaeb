namespace MobileApp.Core.Helpers
{
    /// <summary>
    /// Collection of constants related to Azure services used
    /// by the application.
    /// </summary>
    public class AzureConstants
    {
		/// <summary>
		/// When creating a new Azure Notification Hub, you are given a
		/// connection string. The string has multiple Keys:
		/// DefaultListenAccessSignature: Gives you Listen Access to your notifications (for users)
		/// DefaultFullAccessSignature: Gives you Full Access to your notifications (for Azure Mobile App, could be Node.js/.net backend)
		/// NotificationHubName: Gives the name of your Notification Hub
		/// </summary>
        public const string ListenConnectionString = "Endpoint = sb://loyaltyapp.servicebus.windows.net/;SharedAccessKeyName=DefaultFullSharedAccessSignature;SharedAccessKey={YOUR_SHARED_ACCESS_KEY}";

		/// <summary>
		/// The name of the Azure Notification Hub.
		/// </summary>
		public const string NotificationHubName = "loyaltyapp";

        #region Authentication
		/// <summary>
        /// The Azure Active Directory B2C tenant, in the form [something].onmicrosoft.com.
        /// https://azure.microsoft.com/en-us/documentation/articles/active-directory-b2c-get-started/
        /// </summary>
        public static string Tenant = "@TEST.onmicrosoft.com";

        /// <summary>
        /// The application ID of the native application registered in the B2C tenant.
        /// https://azure.microsoft.com/en-us/documentation/articles/active-directory-b2c-app-registration/
        /// </summary>
		public static string ClientID = "{YOUR_APPLICATION_ID_HERE}";

        /// <summary>
		/// The name of the sign-up or sign-in policy.
		/// https://azure.microsoft.com/en-us/documentation/articles/active-directory-b2c-reference-policies/
		/// </summary>
		public static string SignUpAndInPolicy = "{YOUR_POLICY_NAME}";

        /// <summary>
        /// The Login URL of the B2C tenant, in the form:
        /// https://login.microsoftonline.com/tfp/YOUR_TENANT/
        /// </summary>
        public static string AuthorityBase = "https://login.microsoftonline.com/tfp/" + Tenant + "/";

        /// <summary>
        /// The string is a concatenation of your authority base URL and your policy. For example, if using the sign-up policy,
        /// the string is in the form:
        /// https://login.microsoftonline.com/tfp/YOUR_TENANT/B2C_1_SignUpPolicy
        /// </summary>
        public static string Authority = AuthorityBase + SignUpAndInPolicy;

        /// <summary>
        /// Permissions you want the user to consent to.
        /// </summary>
        public static string[] Scopes = new string[] { "" };
        #endregion
    }
}
