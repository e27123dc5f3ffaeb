/*
 * Drives a store-finder screen. It finds the user's position, asks the store manager for stores
 * near a point or inside the visible map area, and publishes them as StoreDetails with a 1-based
 * Index. Text typed into SearchText runs a store search whose matches fill SearchResult; choosing
 * a match through ShowSelectedStore sets SelectedStore and reloads StoreDetails around that store.
 * IsBusy is shared between ClosestStore and ZoomEvent: ClosestStore sets it while loading, and
 * ZoomEvent only runs while it is false. NavigateCommand passes a listed store's coordinates and
 * address to the platform helper's LoadMaps when the network is reachable.
 */
using _melleTix.MobileApp.Helpers;
using MobileApp.Core;
using MobileApp.Core.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace _melleTix.MobileApp.ViewModels
{
    public class FindAStoreViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing field for StoreDetails; every load replaces the whole collection rather than
        /// editing it in place.
        /// </summary>
        private ObservableCollection<Stores> storeDetails;
        public Command NavigateCommand { get; private set; }
        PlatformHelper _helper;
        Position _position;
        private string _searchText;
        public Command ShowSelectedStore { get; private set; }
        private bool _searchResultVisible;
        private List<ContactStore> _searchResult;
        private ContactStore _store;
        public FindAStoreViewModel()
        {
            Title = "Find a Store";
            _helper = new PlatformHelper();
            // Expects a Stores item as the parameter; any other value makes the Position read
            // throw, which ends in the catch and is only logged.
            NavigateCommand = new Command(async (object selectedStore) =>
            {
                try
                {
                    if (_helper.CheckNetworkConnectivity())
                    {
                        var storePosition = (selectedStore as Stores).Position;
                        await _helper.LoadMaps(storePosition.Latitude, storePosition.Longitude, (selectedStore as Stores).FieldAddress);
                    }
                    else
                    {
                        await _helper.ShowAlert("No Internet Access", "Please check your internet connection");
                    }
                }
                catch(Exception e)
                {
                    AnalyticsHelper.LogException("Connectivity check Command", e);
                }

            });

            ShowSelectedStore = new Command(ShowSelectedStoreAction);
        }

        /// <summary>
        /// Handler for ShowSelectedStore; it is async void, so exceptions that escape the awaited
        /// map update are caught and logged here rather than reaching the caller.
        /// </summary>
        private async void ShowSelectedStoreAction(object obj)
        {
            try
            {
                // The SelectedStore setter also hides the search result list.
                SelectedStore =obj as ContactStore;
                AnalyticsHelper.LogEvent("FindAStore", SelectedStore.StoreId.ToString());
                await UpdateMapForSelectedPosition();

            }
            catch (Exception e)
            {
                AnalyticsHelper.LogException("Find A Store-Show Store Command", e);
            }
        }

        public ObservableCollection<Stores> StoreDetails
        {
            get => storeDetails;
            set => SetProperty(ref storeDetails, value);
        }
        public Position Position
        {
            get => _position;
            // Plain assignment with no SetProperty call, so bound views are not notified when
            // Position changes.
            set
            {
                _position = value;
            }
        }
        public bool SearchResultVisible
        {
            get => _searchResultVisible;
            set => SetProperty(ref _searchResultVisible, value);
        }
        public List<ContactStore> SearchResult
        {
            get => _searchResult;
            set => SetProperty(ref _searchResult, value);
        }
        public string SearchText
        {
            get => _searchText;
            set
            {
                SetProperty(ref _searchText, value);
                // Under 3 characters hides the results; over 3 starts a search; exactly 3 does
                // neither. For example, "Lon" leaves the list as it was and "Lond" searches.
                if(_searchText.Length < 3)
                {
                    SearchResultVisible = false;
                }
                if (_searchText.Length > 3)
                {
                    FillSearchResult();
                }
            }
        }
        public ContactStore SelectedStore
        {
            get => _store;
            set
            {
                SetProperty(ref _store, value);
                SearchResultVisible = false;
            }
        }
        /// <summary>
        /// Started without awaiting from the SearchText setter, so several searches can be in
        /// flight at once.
        /// </summary>
        private async void FillSearchResult()
        {
            try
            {
                // Searches run unawaited, so a result for text that has changed since is dropped
                // rather than overwriting newer results.
                var searchText = SearchText;
                var result = await BusinessFacade.Instance.CustomerManager.SearchStore(searchText);
                if (searchText != SearchText)
                    return;
                SearchResult = result;
                // A null or empty result shows an alert and keeps the list hidden.
                if (SearchResult?.Count > 0)
                {
                    SearchResultVisible = true;
                }
                else
                {
                    await _helper.ShowAlert("Store Location", "Sorry we don’t have any stores in that area. Please try another search.");
                    SearchResultVisible = false;
                }
            }
            catch (Exception e)
            {
                AnalyticsHelper.LogException("Find A Store-Search", e);
            }
        }

   /// <summary>
   /// Loads the stores closest to the user into StoreDetails, holding IsBusy for the whole load.
   /// </summary>
   public async Task ClosestStore()
      {
            IsBusy = true;
            try
            {
                // The cached location is preferred; unlike ZoomEvent, a fresh GPS fix here is not
                // written back to UserLocation.
                var currentLocation = BusinessFacade.Instance.UserLocation;
                if (currentLocation != null)
                {
                    Position = new Position(currentLocation.Latitude, currentLocation.Longitude);
                }
                else
                {
                    var gpsValue = await _helper.GetCustomerLocation();
                    Position = new Position(gpsValue.Latitude, gpsValue.Longitude);
                }
                var _location = new GeoLocation { Latitude = Position.Latitude, Longitude = Position.Longitude };
                var stores = await BusinessFacade.Instance.StoreManager.GetClosestStore(_location);
                if (stores != null)
                {
                    // Numbers stores 1, 2, 3… in the order the manager returned them.
                    for (int i = 0; i < stores.Count; i++)
                    {
                        stores[i].Index = i + 1;
                    }
                }
                if (stores != null)
                {
                    // Ordering by the Index just assigned keeps the manager's order.
                    StoreDetails = new ObservableCollection<Stores>(stores.OrderBy(item => item.Index));
                }
            }
            catch (Exception e)
            {
                AnalyticsHelper.LogException("Find A Store-Closest Store", e);
            }
            // IsBusy stays true for a further 300 ms after a load or a logged failure, so
            // ZoomEvent calls in that window are ignored.
            await Task.Delay(300);
            IsBusy = false;

        }

       public async Task UpdateMapForSelectedPosition()
       {
            // If either coordinate fails to parse, TryParse leaves it at 0 and the search runs
            // around that value.
            double.TryParse(SelectedStore.Longitude, NumberStyles.Float, CultureInfo.InvariantCulture, out double lon);
            double.TryParse(SelectedStore.Latitude, NumberStyles.Float, CultureInfo.InvariantCulture, out double lat);
            // Clearing the text goes through the SearchText setter; length 0 hides the result
            // list.
            SearchText = string.Empty;
            var searchResults = await BusinessFacade.Instance.StoreManager.GetClosestStore(new GeoLocation { Longitude = lon, Latitude = lat });
            // With no stores found, an alert is shown and the previous StoreDetails stay in place.
            if (searchResults != null && searchResults.Count > 0)
            {
                for (int i = 0; i < searchResults.Count; i++)
                {
                    searchResults[i].Index = i + 1;
                }
                StoreDetails = new ObservableCollection<Stores>(searchResults);
            }
            else
            {
                await _helper.ShowAlert("Not Found", "No Stores Found");
            }
        }



        /// <summary>
        /// Loads up to 30 stores inside a square around the new map view, but only while IsBusy is
        /// false.
        /// </summary>
        public async void ZoomEvent(MapSpan mapSpan)
        {
            try
            {
                if (!IsBusy)
                {
                    // The span radius in metres as degrees of latitude (about 111,320 m each), e.g.
                    // a 2000 m radius gives 0.018, so the box runs that far each way from the
                    // centre.
                    var radiusConversion = mapSpan.Radius.Meters / 111320;
                    var topLeftLat = mapSpan.Center.Latitude + (radiusConversion);
                    // The same degree offset is applied to longitude as to latitude.
                    var topLeftLong = mapSpan.Center.Longitude - (radiusConversion);
                    var bottomRightLat = mapSpan.Center.Latitude - (radiusConversion);
                    var bottomRightLong = mapSpan.Center.Longitude + (radiusConversion);
                    var centerLocation = new GeoLocation { Latitude = mapSpan.Center.Latitude, Longitude = mapSpan.Center.Longitude };
                    var edge1Location = new GeoLocation { Latitude = topLeftLat, Longitude = topLeftLong };
                    var edge2Location = new GeoLocation { Latitude = bottomRightLat, Longitude = bottomRightLong };

                    var currentLocation = BusinessFacade.Instance.UserLocation;
                    if (currentLocation != null)
                    {
                        Position = new Position(currentLocation.Latitude, currentLocation.Longitude);
                    }
                    else
                    {
                        var gpsValue = await _helper.GetCustomerLocation();
                        Position = new Position(gpsValue.Latitude, gpsValue.Longitude);
                        // Caches the GPS fix so later calls, and ClosestStore, use UserLocation
                        // instead of asking GPS again.
                        BusinessFacade.Instance.UserLocation = new GeoLocation { Latitude = _position.Latitude, Longitude = _position.Longitude };
                    }
                    // Sends the user's location together with the view centre and the two opposite
                    // box corners.
                    var result = await BusinessFacade.Instance.StoreManager.GetStoresInView(BusinessFacade.Instance.UserLocation, centerLocation, edge1Location, edge2Location);
                    if (result != null)
                    {
                        for (int i = 0; i < result.Count; i++)
                        {
                            result[i].Index = i + 1;
                        }
                    }
                    if (result != null)
                    {
                        // Only the first 30 stores by Index are kept. Setting IsBusy afterwards
                        // makes every later ZoomEvent a no-op until ClosestStore finishes and
                        // clears it.
                        StoreDetails = new ObservableCollection<Stores>(result.OrderBy(item => item.Index).Take(30));
                        //fix to stop repeated calls
                        IsBusy = true;
                    }
                }
            }
            catch(Exception e)
            {
                AnalyticsHelper.LogException("Find a store zoom event", e);
            }
        }
    }
}
