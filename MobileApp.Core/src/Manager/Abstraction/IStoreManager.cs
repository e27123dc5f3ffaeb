/*
 * Asynchronous store lookups, either near one GeoLocation or within a view bounded by a center and
 * two edges, plus the user's position.
 */
namespace MobileApp.Core.Manager.Abstraction
{
    using MobileApp.Core.Models;
    using System.Collections.Generic;
    using System.Threading.Tasks;
   
    public interface IStoreManager
    {
        Task<List<Stores>> GetClosestStore(GeoLocation geoLocation);
        Task<List<Stores>> GetStoresInView(GeoLocation userGeoLocation, GeoLocation centerGeoLocation, GeoLocation edge1GeoLocation, GeoLocation edge2GeoLocation);
    }
}
