/*
 * Weekly deal item read from JSON and keyed by WeeklyDealsId. BusinessFacade.GetWeeklyDealsAsync
 * saves each non-empty page with insert-or-replace and, when offline, reads back the stored deals
 * that are valid at the current time. Price is kept as the server's text, so no number formatting
 * is applied here.
 */
using System;

using Newtonsoft.Json;

namespace MobileApp.Core.Models
{
    public class WeeklyDeals
    {
        [JsonProperty("weeklyDealsId")]
        [SQLite.PrimaryKey]
        public long WeeklyDealsId
        {
            get;
            set;
        }
        [JsonProperty("title")]
        public string Title
        {
            get;
            set;
        }
        [JsonProperty("price")]
        public string Price
        {
            get;
            set;
        }
        [JsonProperty("image")]
        public string Image
        {
            get;
            set;
        }
        [JsonProperty("link")]
        public Uri Link
        {
            get;
            set;
        }

        [JsonProperty("startDate")]
        public DateTimeOffset StartDate
        {
            get;
            set;
        }
        /// <summary>
        /// Stored with its UTC offset, so the local validity check compares the deal's exact moment
        /// in time and not the local clock reading.
        /// </summary>
        [JsonProperty("expiryDate")]
        public DateTimeOffset ExpiryDate
        {
            get;
            set;
        }
    }
}
