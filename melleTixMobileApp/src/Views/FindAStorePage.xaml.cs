/*
 * Shows a map that centres on stores loaded by the view model and passes later map region changes
 * back to it. The constructor takes the view model from the binding context and listens for its
 * property changes. OnAppearing awaits ClosestStore, then records the map's visible radius once. A
 * StoreDetails change calls FillMap, which moves the map and sets apiCall. From then on, map
 * property changes whose visible radius differs from the recorded one send the current span to
 * ZoomEvent.
 */
using System;
using System.ComponentModel;
using _melleTix.MobileApp.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Maps;

namespace _melleTix.MobileApp.Views
{
    /// <summary>
    /// Find Store part of the App
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FindAStorePage : BasePage
    {
        ViewModels.FindAStoreViewModel viewModel;
        /// <summary>
        /// Stays 0 until FillMap first moves the map, so map changes before that are not sent to
        /// ZoomEvent.
        /// </summary>
        int apiCall = 0;
        /// <summary>
        /// Radius in kilometres recorded at first appearance; zoom forwarding is skipped while the
        /// visible radius equals it.
        /// </summary>
        double radius;
        public FindAStorePage()
        {
            InitializeComponent();
            viewModel = BindingContext as ViewModels.FindAStoreViewModel;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "StoreDetails")
            {
              FillMap(viewModel);
            }
        }

        /// <summary>
        ///  Called when the page is about to be displayed
        /// </summary>
        async void OnAppearing(object sender, EventArgs e)
        {
           await viewModel.ClosestStore();
           // Only set while still 0, so later appearances keep the first value.
           if (radius == 0)
           {
                radius = mylocalmap.VisibleRegion.Radius.Kilometers;
            }
        }

        /// <summary>
        /// THe map is set to closest store to the user when first opened
        /// </summary>
        /// <param name="viewModel"></param>
        void FillMap(ViewModels.FindAStoreViewModel viewModel)
        {
            // With an empty StoreDetails list the map stays at 1 km around viewModel.Position;
            // otherwise it uses 0.25 km around the first store.
            MapSpan span = MapSpan.FromCenterAndRadius(viewModel.Position, Distance.FromKilometers(1.0f));
            if (viewModel.StoreDetails.Count > 0)
            {
                var SelectedStore = viewModel.StoreDetails[0];
                Position pos = new Position(SelectedStore.FieldLat, SelectedStore.FieldLng);
                span = MapSpan.FromCenterAndRadius(pos, Distance.FromKilometers(.25f));
            }
            mylocalmap.MoveToRegion(span);
            apiCall = 1;
        }
        void mylocalmap_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (mylocalmap.VisibleRegion != null)
            {
                Distance distance = mylocalmap.VisibleRegion.Radius;
                ViewModels.FindAStoreViewModel viewModel = BindingContext as ViewModels.FindAStoreViewModel;
                // Example: radius 5 and visible radius 5 skips the call; zooming to a visible
                // radius of 2 calls ZoomEvent.
                if (apiCall >= 1 && radius != distance.Kilometers)
                {
                    // The visible region's own span in degrees goes with its centre.
                    MapSpan span = new MapSpan(mylocalmap.VisibleRegion.Center, mylocalmap.VisibleRegion.LatitudeDegrees, mylocalmap.VisibleRegion.LongitudeDegrees);
                    viewModel.ZoomEvent(span);
                }
            }
        }
    }
}
