/*
 * Notification record read from JSON and stored locally keyed by NotificationId. It holds the
 * server's expiry both as text in ExpiryDate and as a DateTime in CalcExpiryDate, and maps the
 * JSON startDate key to CreatedDate. Two read-only properties build the shortened list text and
 * the days-left label.
 */
using System;

using Newtonsoft.Json;

namespace MobileApp.Core.Models
{
    public class NotificationItem
    {
        [JsonProperty("notificationId")]
        [SQLite.PrimaryKey]
        public int NotificationId
        {
            get;
            set;
        }

        [JsonProperty("couponId")]
        public int CouponRewardId
        {
            get;
            set;
        }
        [JsonProperty("notificationMessage")]
        public string NotificationMessage
        {
            get;
            set;
        }
        [JsonProperty("notificationsName")]
        public string NotificationName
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

        [JsonProperty("calcExpiryDate")]
        public DateTime CalcExpiryDate
        {
            get;
            set;
        }

        /// <summary>
        /// Left out of JSON because it is derived from NotificationMessage.
        /// </summary>
        [JsonIgnore]
        public string DisplayMessage
        {
            get
            {
                // A message longer than 40 characters is cut only when it points to a coupon, so a
                // 50-character message with CouponRewardId 7 shows 40 characters plus "...", while
                // the same message with id 0 is shown in full. A null message throws here.
                if (NotificationMessage.Length > 40 && CouponRewardId > 0)
                {
                    return NotificationMessage.Substring(0, 40) + "...";
                }
                else
                    return NotificationMessage;
            }
        }

        [JsonProperty("image")]
        public string Image
        {
            get;
            set;
        }
        [JsonProperty("expiryDate")]
        public string ExpiryDate
        {
            get;
            set;
        }
        [JsonProperty("startDate")]

        public DateTime CreatedDate
        {
            get;
            set;
        }

        /// <summary>
        /// Uses TimeSpan.Days, which keeps only whole days and truncates toward zero, so 2 days 23
        /// hours left shows "2 d", and 10 hours past expiry shows "0 d".
        /// </summary>
        public string ExpiryDays
        {
            get
            {
                return CalcExpiryDate.Subtract(DateTime.Now).Days + " d";
            }
        }
    }
}
