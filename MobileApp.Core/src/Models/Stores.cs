/*
 * Store listing read from JSON with numeric coordinates, plus UI helpers. It gives an
 * index-prefixed title, today's opening time parsed from a packed hours string, and a map position
 * built from the coordinates.
 */
using System;
using Newtonsoft.Json;

namespace MobileApp.Core.Models
{
    public class Stores
    {
        [JsonProperty("num")]
        public long FieldStoreNumber
        {
            get;
            set;
        }

        [JsonProperty("name")]
        public string Title
        {
            get;
            set;
        }
        /// <summary>
        /// Read only by Position; while it is null, each read of Position builds a new GeoLocation.
        /// </summary>
        GeoLocation position;

        [JsonProperty("lat")]
        public double FieldLat
        {
            get;
            set;
        }

        [JsonProperty("lng")]
        public double FieldLng
        {
            get;
            set;
        }

        [JsonProperty("field_address")]
        public string FieldAddress
        {
            get;
            set;
        }
        [JsonProperty("field_store_banner_image")]
        public string FieldStoreBannerImage
        {
            get;
            set;
        }
        [JsonProperty("field_media_image")]
        public Uri FieldMediaImage
        {
            get;
            set;
        }

        [JsonProperty("field_store_attributes")]
        public string FieldStoreAttributes
        {
            get;
            set;
        }

        [JsonProperty("field_store_hours")]
        public string FieldStoreHours
        {
            get;
            set;
        }

        [JsonIgnore]
        public int Index
        {
            get;
            set;
        }

        /// <summary>
        /// Joins the list index and title with a hyphen, for example Index 3 and Title "Main" give
        /// "3-Main".
        /// </summary>
        public string DisplayTitle => $"{Index}-{Title}";

        /// <summary>
        /// Splits FieldStoreHours on ';' and picks the entry for today, using DayOfWeek where
        /// Sunday is 0. It then splits that entry on ',' and reads the second field as a four-digit
        /// HHmm time. A leading zero is dropped, and the minutes are added after a dot only when
        /// they are not 00. For example, "0800" gives "Opens At 8 AM", "0830" gives "8.30", "1030"
        /// gives "10.30" and "1000" gives "10". Empty hours return null, null hours throw, and
        /// fewer entries than today's index throw IndexOutOfRangeException.
        /// </summary>
        [JsonIgnore]
        public string OpeningTime
        {
            get
            {
                if (FieldStoreHours.Length > 0)
                {
                    string[] allDays = FieldStoreHours.Split(';');
                    var selectedDay = allDays[(int)DateTime.Now.DayOfWeek];

                    var arrHrMin = selectedDay.Split(',');
                    string open = "";
                    if (arrHrMin[1].Substring(0, 1)=="0" && arrHrMin[1].Substring(2, 2) == "00")
                    {
                        open = arrHrMin[1].Substring(1, 1);
                    }
                    else if (arrHrMin[1].Substring(0, 1) == "0" && arrHrMin[1].Substring(2, 2) != "00")
                    {
                        open = arrHrMin[1].Substring(1, 1) + "." + arrHrMin[1].Substring(2, 2);
                    }
                    else if (arrHrMin[1].Substring(0, 1) != "0" && arrHrMin[1].Substring(2, 2) != "00")
                    {
                        open = arrHrMin[1].Substring(0, 2) + "." + arrHrMin[1].Substring(2, 2);
                    }
                    else if (arrHrMin[1].Substring(0, 1) != "0" && arrHrMin[1].Substring(2, 2) == "00")
                    {
                        open = arrHrMin[1].Substring(0, 2);
                    }
                    else
                    {
                        open= arrHrMin[1].Substring(0, 1);
                    }

                    return "Opens At " + open + " AM";
                }
                return null;
            }

        }

        #region Agruments for Map Markers

        /// <summary>
        /// Each read returns a new GeoLocation built from FieldLat and FieldLng, so map markers
        /// always reflect the current coordinates.
        /// </summary>
        [JsonIgnore]
        public GeoLocation Position
        {
            get
            {
                if (position == null)
                    return new GeoLocation { Latitude = FieldLat, Longitude = FieldLng };
                return position;
            }
        }

        #endregion
    }
}
