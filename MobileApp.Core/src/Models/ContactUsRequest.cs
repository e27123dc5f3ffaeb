/*
 * Message that CustomerManager.SaveComment sends through the network provider, serialized under
 * the camelCase keys given on each property. It carries sender and recipient addresses and a
 * numeric store number for the store the message concerns.
 */
using Newtonsoft.Json;

namespace MobileApp.Core.Models
{
    public class ContactUsRequest
    {
        /// <summary>
        /// Numeric id sent as contactUsDetailId; it stays 0 unless the caller sets it.
        /// </summary>
        [JsonProperty("contactUsDetailId")]
        public long ContactUsDetailId
        {
            get;
            set;
        }

        [JsonProperty("name")]
        public string Name
        {
            get;
            set;
        }

        [JsonProperty("subject")]
        public string Subject
        {
            get;
            set;
        }

        [JsonProperty("message")]
        public string Message
        {
            get;
            set;
        }

        [JsonProperty("fromAddress")]
        public string FromAddress
        {
            get;
            set;
        }

        [JsonProperty("toAddress")]
        public string ToAddress
        {
            get;
            set;
        }

        [JsonProperty("storeNo")]
        public long StoreNo
        {
            get;
            set;
        }

        [JsonProperty("location")]
        public string Location
        {
            get;
            set;
        }
    }
}
