/*
 * Request body carrying the push token, device category, a device id and a user token, each under
 * its own JSON key.
 */
using Newtonsoft.Json;

namespace MobileApp.Core.Models
{
    public class HandShakeRequest
    {
        [JsonProperty("pushNotificationToken")]
        public string PushNotificationToken
        {
            get;
            set;
        }

        [JsonProperty("deviceCategory")]
        public string DeviceCategory
        {
            get;
            set;
        }

        /// <summary>
        /// The C# name cannot begin with a digit, so the property is named The99DeviceUniqueId and
        /// mapped to the JSON key here.
        /// </summary>
        [JsonProperty("_99deviceUniqueId")]
        public string The99DeviceUniqueId
        {
            get;
            set;
        }

        [JsonProperty("userToken")]
        public string UserToken
        {
            get;
            set;
        }
    }
}
