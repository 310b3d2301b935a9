// Stand-in for Xamarin.Forms.GoogleMaps: the map keeps its pins and camera, and a tap on the map
// reaches it through SendMapClicked, as the renderer delivers it; Google's tiles and geocoding
// service are not here, so the geocoder finds an address only where the host hands one in.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms.GoogleMaps
{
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

    public sealed class BitmapDescriptor
    {
        internal BitmapDescriptor(string id)
        {
            Id = id;
        }

        public string Id { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBundle(string bundleName) => new BitmapDescriptor(bundleName);
    }

    public sealed class CameraUpdate
    {
        internal CameraUpdate(Position position, double zoom)
        {
            Position = position;
            Zoom = zoom;
        }

        public Position Position { get; }
        public double Zoom { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewPositionZoom(Position position, double zoomlv) => new CameraUpdate(position, zoomlv);
    }

    public enum AnimationStatus { Canceled, Finished }

    public class Pin : BindableObject
    {
        public Position Position { get; set; }
        public string Label { get; set; }
        public BitmapDescriptor Icon { get; set; }
        public Point Anchor { get; set; } = new Point(0.5, 1);
    }

    public sealed class Poi
    {
        public Poi(string placeId, string name, Position position)
        {
            PlaceId = placeId;
            Name = name;
            Position = position;
        }

        public string PlaceId { get; }
        public string Name { get; }
        public Position Position { get; }
    }

    public sealed class MapClickedEventArgs : EventArgs
    {
        internal MapClickedEventArgs(Position point)
        {
            Point = point;
        }

        public Position Point { get; }
    }

    public sealed class PoiClickedEventArgs : EventArgs
    {
        internal PoiClickedEventArgs(Poi poi)
        {
            Poi = poi;
        }

        public Poi Poi { get; }
    }

    public sealed class UiSettings
    {
        public bool ZoomControlsEnabled { get; set; } = true;
    }

    public class Map : View
    {
        public Map()
        {
            Pins = new ObservableCollection<Pin>();
        }

        public IList<Pin> Pins { get; }
        public UiSettings UiSettings { get; } = new UiSettings();
        public CameraUpdate InitialCameraUpdate { get; set; }

        /// <summary>Where the camera stands: the initial update until the camera is moved.</summary>
        public CameraUpdate CameraPosition => _camera ?? InitialCameraUpdate;

        private CameraUpdate _camera;

        public event EventHandler<MapClickedEventArgs> MapClicked;
        public event EventHandler<PoiClickedEventArgs> PoiClicked;

        public Task MoveCamera(CameraUpdate cameraUpdate)
        {
            _camera = cameraUpdate;
            return Task.CompletedTask;
        }

        public Task<AnimationStatus> AnimateCamera(CameraUpdate cameraUpdate)
        {
            _camera = cameraUpdate;
            return Task.FromResult(AnimationStatus.Finished);
        }

        /// <summary>A tap on the map at that point, as the renderer delivers it.</summary>
        public void SendMapClicked(Position point) => MapClicked?.Invoke(this, new MapClickedEventArgs(point));

        /// <summary>A tap on a point of interest, as the renderer delivers it.</summary>
        public void SendPoiClicked(Poi poi) => PoiClicked?.Invoke(this, new PoiClickedEventArgs(poi));
    }

    public sealed class Geocoder
    {
        /// <summary>The platform's reverse geocoder; none is on this machine unless the host sets one.</summary>
        public static Func<Position, Task<IEnumerable<string>>> GetAddressesForPositionFuncAsync { get; set; }

        public Task<IEnumerable<string>> GetAddressesForPositionAsync(Position position)
        {
            return GetAddressesForPositionFuncAsync?.Invoke(position) ?? Task.FromResult(Enumerable.Empty<string>());
        }
    }
}
