/*
 * Phone numbers and department text from the server's contact endpoint; the JSON keys match the
 * property names exactly.
 */
using Newtonsoft.Json;

namespace MobileApp.Core.Models
{
    public class ContactUsDetails
    {
        [JsonProperty("CustRelationNo")]
        public string CustRelationNo
        {
            get;
            set;
        }

 

        [JsonProperty("CorporateOfficeNo")]
        public string CorporateOfficeNo
        {
            get;
            set;
        }

       


        [JsonProperty("Department")]
        public string Department
        {
            get;
            set;
        }

    }
}
