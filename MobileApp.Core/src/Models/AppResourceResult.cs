/*
 * Maps the server's SeasonalSavings JSON field to a lowercase property that BusinessFacade copies.
 */
using Newtonsoft.Json;

namespace MobileApp.Core.Models
{
    public class AppResourceResult
    {
        #region "Properties"

        [JsonProperty("SeasonalSavings")]
        public string seasonalSavings { get; set; }


        #endregion
    }
}
