/*
 * Seasonal promotion read from JSON and keyed by SeasonalId. Its start and expiry keep their UTC
 * offset as DateTimeOffset values. BusinessFacade.GetSeasonalDealsAsync returns these straight
 * from the network in pages of three, without saving them.
 */
using System;

using Newtonsoft.Json;

namespace MobileApp.Core.Models
{
    public class SeasonalDeals
    {
        #region "Properties"

        /// <summary>
        /// Marked as the table's primary key, so each seasonal id maps to one row if the deal is
        /// stored.
        /// </summary>
        [JsonProperty("seasonalID")]
        [SQLite.PrimaryKey]
        public long SeasonalId
        {
            get;
            set;
        }
        [JsonProperty("description")]
        public string Description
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

        [JsonProperty("image")]
        public string Image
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
        [JsonProperty("expiryDate")]
        public DateTimeOffset ExpiryDate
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


        #endregion
    }
}
