/*
 * Server reply whose UniqueID Get99AppToken saves as the app token.
 */
namespace MobileApp.Core.Models
{
    public class InitalResult
    {
        public string UniqueID { get; set; }
    }
}
