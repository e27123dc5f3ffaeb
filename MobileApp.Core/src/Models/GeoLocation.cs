using Newtonsoft.Json;

namespace MobileApp.Core.Models
{
    /// <summary>
    /// Plain latitude/longitude pair in degrees, used for the user position and map markers.
    /// </summary>
    public class GeoLocation
    {
        /// <summary>
        /// Gets or sets the latitude.
        /// </summary>
        /// <value>The latitude.</value>
        public double Latitude
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the longitude.
        /// </summary>
        /// <value>The longitude.</value>
        public double Longitude
        {
            get;
            set;
        }
    }
}
