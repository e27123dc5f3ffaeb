/*
 * Store record read from camelCase JSON and kept locally through the contact store repository,
 * which CustomerManager lists and searches by name. Latitude and longitude stay as text here,
 * unlike the numeric coordinates in Stores.
 */
using Newtonsoft.Json;

namespace MobileApp.Core.Models
{
    public class ContactStore
    {
        /// <summary>
        /// Primary key of the local table, so each store id has one row.
        /// </summary>
        [JsonProperty("storeId")]
        [SQLite.PrimaryKey]
        public long StoreId { get; set; }

        [JsonProperty("storeName")]
        public string StoreName { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("county")]
        public string County { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("zip")]
        public string Zip { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("image")]
        public string Image { get; set; }

        [JsonProperty("latitude")]
        public string Latitude { get; set; }

        [JsonProperty("longitude")]
        public string Longitude { get; set; }

    }
}
