/*
 * Coupon record read from JSON and stored locally keyed by CouponId. Besides the server fields, it
 * holds a local Status and computed expiry labels. BusinessFacade.AcivateLoyaltyAsync sets Status
 * to Active and replaces ExpiryDate with now plus the parsed ActivationTime, then saves the
 * coupon, so the stored expiry can differ from the server's.
 */
using System;
using Newtonsoft.Json;

namespace MobileApp.Core.Models
{
    public class LoyaltyInfo
    {
       /// <summary>
       /// Static, so one value is shared by every instance; it is separate from the instance
       /// property ApiLoad.
       /// </summary>
       public static int apiLoad;
        /// <summary>
        /// Primary key of the local table, so an insert-or-replace with the same id overwrites the
        /// stored coupon.
        /// </summary>
        [JsonProperty("couponsId")]
        [SQLite.PrimaryKey]
        public int CouponId
        {
            get;
            set;
        }

        [JsonProperty("couponName")]
        public string CouponName
        {
            get;
            set;
        }
        [JsonProperty("couponImage")]

        public string CouponImage
        {
            get;
            set;
        }

        [JsonProperty("couponDescription")]
        public string CouponDescription
        {
            get;
            set;
        }
        [JsonProperty("geoLocation")]

        public string GeoLocation
        {
            get;
            set;
        }
        [JsonProperty("termsConditions")]
        public string TermsConditions
        {
            get;
            set;
        }
        [JsonProperty("additionalMessage")]
        public string AdditionalMessage
        {
            get;
            set;
        }
        [JsonProperty("couponDwalletImage")]
        public string CouponDwalletImage
        {
            get;
            set;
        }
        [JsonProperty("couponDwalletDescription")]
        public string CouponDwalletDescription
        {
            get;
            set;
        }
        [JsonProperty("couponExpSoonColor")]
        public string CouponExpiryColor
        {
            get;
            set;
        }
        [JsonProperty("couponTypeColor")]
        public string CouponTypeColor
        {
            get;
            set;
        }
        [JsonProperty("couponCode")]
        public string LoyaltyCode
        {
            get;
            set;
        }
        [JsonProperty("couponType")]
        public string CouponType
        {
            get;
            set;
        }
        [JsonProperty("zipCode")]
        public string ZipCode
        {
            get;
            set;
        }

        [JsonProperty("couponStartDate")]
        public DateTime StartDate
        {
            get;
            set;
        }
        /// <summary>
        /// Compared by calendar date in DateFormat; DateTime.MinValue means no expiry date was
        /// given.
        /// </summary>
        [JsonProperty("couponExpiryDate")]
        public DateTime ExpiryDate
        {
            get;
            set;
        }

        /// <summary>
        /// Both formatted properties return the same DateFormat text.
        /// </summary>
        public string FormattedDate
        {
            get
            {
                return DateFormat();
            }
        }
        public string FormattedDateDwallet
        {
            get
            {
                return DateFormat();
            }
        }
        /// <summary>
        /// Kept as text and parsed with TimeSpan.Parse when the coupon is activated.
        /// </summary>
        [JsonProperty("activationTime")]
        public string ActivationTime
        {
            get;
            set;
        }

        public LoyaltyStatus Status
        {
            get;
            set;
        }

        /// <summary>
        /// Counts whole calendar days from today to the expiry date, with times of day dropped. A
        /// difference of 0 gives TODAY and 1 gives TOMORROW. The MinValue check comes after those,
        /// so an unset expiry, which gives a large negative difference, returns an empty string.
        /// Every other date, including past ones, gets the current culture's abbreviated month name
        /// in upper case plus the day number with no leading zero.
        /// </summary>
        public string DateFormat()
        {
            string dayText = "";
            int dayDifference = (int)(ExpiryDate.Date - DateTime.Now.Date).TotalDays;


            if (dayDifference == 0)
            {
                dayText = "TODAY";
            }
            else if (dayDifference == 1)
            {
                dayText = "TOMORROW";

            }
            else if (ExpiryDate == DateTime.MinValue)
            {
                dayText = string.Empty;
            }
            else
            {
                dayText= ExpiryDate.ToString("MMM").ToUpper() + " " + ExpiryDate.Day.ToString();
            }

            return dayText;
        }

        public int ApiLoad { get; set; }


    }

}
