// Stand-in for Xamarin.Forms.Maps, which no registry serves here: the map view and its pins,
// positions, spans and distances. Nothing is drawn; moving the map sets its visible region, and
// items make a pin each through the item template. Spans use a spherical Earth.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Xamarin.Forms.Maps
{
    public enum MapType
    {
        Street,
        Satellite,
        Hybrid
    }

    public enum PinType
    {
        Generic,
        Place,
        SavedPin,
        SearchResult
    }

    public struct Distance
    {
        public Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }
        public double Kilometers => Meters / 1000;

        public static Distance FromMeters(double meters) => new Distance(meters);
        public static Distance FromKilometers(double kilometers) => new Distance(kilometers * 1000);
    }

    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public sealed class MapSpan
    {
        /// <summary>
        /// Length of one degree of latitude on a sphere of radius 6371 km.
        /// </summary>
        const double MetersPerDegree = 6371000 * Math.PI / 180;

        public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
        {
            Center = center;
            LatitudeDegrees = latitudeDegrees;
            LongitudeDegrees = longitudeDegrees;
        }

        public Position Center { get; }
        public double LatitudeDegrees { get; }
        public double LongitudeDegrees { get; }

        /// <summary>
        /// Half the shorter side of the span.
        /// </summary>
        public Distance Radius
        {
            get
            {
                var longitudeAsLatitude = LongitudeDegrees * Math.Cos(Center.Latitude * Math.PI / 180);
                return Distance.FromMeters(Math.Min(LatitudeDegrees, longitudeAsLatitude) / 2 * MetersPerDegree);
            }
        }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius)
        {
            var latitudeDegrees = 2 * radius.Meters / MetersPerDegree;
            return new MapSpan(center, latitudeDegrees, latitudeDegrees / Math.Cos(center.Latitude * Math.PI / 180));
        }
    }

    public class Pin : Element
    {
        public static readonly BindableProperty LabelProperty = BindableProperty.Create(nameof(Label), typeof(string), typeof(Pin));
        public static readonly BindableProperty AddressProperty = BindableProperty.Create(nameof(Address), typeof(string), typeof(Pin));
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(Position), typeof(Pin), default(Position));

        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        public string Address
        {
            get => (string)GetValue(AddressProperty);
            set => SetValue(AddressProperty, value);
        }

        public Position Position
        {
            get => (Position)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        public PinType Type { get; set; }
    }

    public class Map : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(Map),
            propertyChanged: (bindable, oldValue, newValue) => ((Map)bindable).MakeItemPins());
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(Map),
            propertyChanged: (bindable, oldValue, newValue) => ((Map)bindable).MakeItemPins());

        readonly List<Pin> itemPins = new List<Pin>();
        MapSpan visibleRegion;

        public Map(MapSpan region)
        {
            MoveToRegion(region);
        }

        public MapType MapType { get; set; }
        public bool IsShowingUser { get; set; }
        public bool HasZoomEnabled { get; set; }
        public bool MoveToLastRegionOnLayoutChange { get; set; }
        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public MapSpan VisibleRegion
        {
            get => visibleRegion;
            private set
            {
                visibleRegion = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This stub sets VisibleRegion at once. In Xamarin.Forms.Maps, MoveToRegion only asks the
        /// native map to move, and the platform renderer updates VisibleRegion later; a new map's
        /// region starts out null there.
        /// </summary>
        public void MoveToRegion(MapSpan mapSpan)
        {
            VisibleRegion = mapSpan;
        }

        /// <summary>
        /// Pins are rebuilt only when ItemsSource or ItemTemplate is replaced. Unlike
        /// Xamarin.Forms.Maps, this stub does not follow collection-changed events of the source.
        /// </summary>
        void MakeItemPins()
        {
            foreach (var pin in itemPins)
                Pins.Remove(pin);
            itemPins.Clear();
            if (ItemsSource == null || ItemTemplate == null)
                return;
            foreach (var item in ItemsSource.Cast<object>())
            {
                var pin = (Pin)ItemTemplate.CreateContent();
                pin.BindingContext = item;
                itemPins.Add(pin);
                Pins.Add(pin);
            }
        }
    }
}
