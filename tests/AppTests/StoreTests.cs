/*
 * Tests the store finder opened from the home tab: the list order and numbering around the device,
 * map pins, search and picking a result, moving the map, and directions both online and offline.
 * Each test goes through OpenFindAStore, which relaunches to home and sets the device's permission
 * and location before tapping the tab.
 */
using System.Linq;
using System.Threading.Tasks;
using _melleTix.MobileApp.ViewModels;
using _melleTix.MobileApp.Views;
using MobileApp.Core;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Map = Xamarin.Forms.Maps.Map;
using Xunit;
using static AppTests.TestApp;

namespace AppTests
{
    [Collection("app")]
    public class StoreTests
    {
        static async Task<FindAStoreViewModel> OpenFindAStore(PermissionStatus permission)
        {
            var home = (HomePageViewModel)(await LaunchHome()).BindingContext;
            // Clearing the saved location keeps a location from an earlier test from carrying
            // over.
            BusinessFacade.Instance.UserLocation = null;
            StandInDevice.LocationPermission = permission;
            StandInDevice.Location = new Location(TestData.DeviceLatitude, TestData.DeviceLongitude);
            var stores = await TapTab<FindAStoreViewModel>(home.FindAStoreCommand);
            await Eventually(() => stores.StoreDetails != null && !stores.IsBusy);
            return stores;
        }

        [Fact]
        public async Task ClosestStoresAreNumberedAroundTheDevice()
        {
            var stores = await OpenFindAStore(PermissionStatus.Denied);
            // Without location permission, the list starts with store 201.
            Assert.Equal(201, stores.StoreDetails[0].FieldStoreNumber);

            stores = await OpenFindAStore(PermissionStatus.Granted);
            // With permission, store 202 comes first and Index counts from 1. A pin label joins
            // the Index and the store name, as in 1-Hillside.
            Assert.Equal(new long[] { 202, 201, 203, 204 }, stores.StoreDetails.Select(store => store.FieldStoreNumber));
            Assert.Equal(new[] { 1, 2, 3, 4 }, stores.StoreDetails.Select(store => store.Index));
            var map = ((FindAStorePage)await OnMain(() => CurrentPage)).FindByName<Map>("mylocalmap");
            Assert.Contains(map.Pins, pin => pin.Label == "1-Hillside" && pin.Position.Latitude == 34.10);
        }

        [Fact]
        public async Task SearchPickAndMoveTheMap()
        {
            var stores = await OpenFindAStore(PermissionStatus.Granted);
            var alerts = Xamarin.Forms.Platform.Android.StandInScreen.Alerts.Length;
            // A search with no match raises a single alert that begins with Store Location: Sorry.
            await Type("Search for Store Location", "Zzzz");
            await Eventually(() => AlertsSince(alerts).Length == 1);
            Assert.StartsWith("Store Location: Sorry", AlertsSince(alerts)[0]);

            await Type("Search for Store Location", "Barstow");
            await Eventually(() => stores.SearchResultVisible);
            // Barstow matches only store 204. Picking it puts 204 first in the list and hides the
            // results.
            Assert.Equal(204, stores.SearchResult.Single().StoreId);
            await Tap(stores.ShowSelectedStore, stores.SearchResult[0]);
            await Eventually(() => stores.StoreDetails[0].FieldStoreNumber == 204);
            Assert.False(stores.SearchResultVisible);

            var map = ((FindAStorePage)await OnMain(() => CurrentPage)).FindByName<Map>("mylocalmap");
            // Moving the map to a 2 km region around 34.20, -118.45 reloads the list for the
            // visible area.
            await OnMain(() => map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(34.20, -118.45), Distance.FromKilometers(2))));
            await Eventually(() => stores.StoreDetails[0].FieldStoreNumber == 203 && stores.IsBusy);
            // Only the store inside the visible 2 km is listed.
            Assert.Equal(new long[] { 203 }, stores.StoreDetails.Select(store => store.FieldStoreNumber));
        }

        [Fact]
        public async Task GetDirectionsOpensTheMapOnlyOnline()
        {
            var stores = await OpenFindAStore(PermissionStatus.Granted);
            var list = ((FindAStorePage)await OnMain(() => CurrentPage)).FindByName<CollectionView>("StoreCollection");
            var opened = StandInDevice.Opened.Length;
            await TapItem(list, stores.StoreDetails[0]);
            await Eventually(() => OpenedSince(opened).Length == 1);
            // The opened text is map, then the store's latitude and longitude, then its address.
            Assert.Equal("map 34.1,-118.2 202 Hillside Road, Glendale, CA 9202", OpenedSince(opened)[0]);

            var alerts = Xamarin.Forms.Platform.Android.StandInScreen.Alerts.Length;
            StandInDevice.NetworkAccess = NetworkAccess.None;
            // Offline, the same tap must show the no-internet alert and open nothing further.
            await TapItem(list, stores.StoreDetails[0]);
            await Eventually(() => AlertsSince(alerts).Length == 1);
            Assert.Equal("No Internet Access: Please check your internet connection", AlertsSince(alerts)[0]);
            Assert.Empty(OpenedSince(opened + 1));
            StandInDevice.NetworkAccess = NetworkAccess.Internet;
        }
    }
}
