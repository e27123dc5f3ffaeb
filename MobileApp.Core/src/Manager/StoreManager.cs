/*
 * Serves store data: location and attribute lookups go straight to the network provider, while
 * DownloadStoresInformation copies the customer's stores into the local ContactStore table that
 * ContactStoreRepository searches. GetStoresInView turns two map corner points into the bounds the
 * provider expects.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MobileApp.Core.DataLayer.Abstraction;
using MobileApp.Core.DataLayer.Repository.Abstraction;
using MobileApp.Core.Helpers;
using MobileApp.Core.Manager.Abstraction;
using MobileApp.Core.Models;

namespace MobileApp.Core.Manager
{
    public class StoreManager:IStoreManager
    {
        INetworkDataProvider networkDataProvider;
        IContactStoreRepository contactStoreRepository;

        public StoreManager(INetworkDataProvider networkDataProvider,IContactStoreRepository contactStoreRepository )
        {
            this.networkDataProvider = networkDataProvider;
            this.contactStoreRepository = contactStoreRepository;
        }

        public Task<List<Stores>> GetClosestStore(GeoLocation geoLocation)
        {
            return networkDataProvider.GetClosestStores(geoLocation);
        }

        public Task<List<Stores>> GetNearbyStore(GeoLocation geoLocation)
        {
            return networkDataProvider.GetNearByStore(geoLocation);
        }

        public Task<List<Stores>> GetStoreAttribute()
        {
            return networkDataProvider.GetStoreAttributes();
        }

        public Task<List<Stores>> GetStoresInView(GeoLocation userGeoLocation, GeoLocation centerGeoLocation, GeoLocation pointA, GeoLocation pointB)
        {
            double east, west;
            double north, south;

            // The larger longitude becomes east, so corner order doesn't matter; e.g. A(lat 10,
            // lon 20) and B(lat 5, lon 30) give east 30, west 20.
            if (pointA.Longitude < pointB.Longitude)
            {
                east = pointB.Longitude;
                west = pointA.Longitude;
            }
            else
            {
                east = pointA.Longitude;
                west = pointB.Longitude;
            }

            // Same rule for latitude: that example gives north 10, south 5; equal values take the
            // else branch with the same result.
            if (pointA.Latitude < pointB.Latitude)
            {
                north = pointB.Latitude;
                south = pointA.Latitude;
            }
            else
            {
                north = pointA.Latitude;
                south = pointB.Latitude;
            }

            return networkDataProvider.GetStoresInVisibleArea(userGeoLocation,centerGeoLocation,north,south,east,west);
        }




        public async Task DownloadStoresInformation()
        {
            var storeInfo = await networkDataProvider.GetCustomerStoresAsync();

            // A null or empty download leaves the stored stores untouched.
            if (storeInfo != null && storeInfo.Count > 0)
            {
                // Upserts in one transaction, so stored stores absent from the download remain,
                // and a failure rolls back the whole batch.
                await this.contactStoreRepository.InsertOrReplaceAllAsync(storeInfo);

            }
        }




    }
}
