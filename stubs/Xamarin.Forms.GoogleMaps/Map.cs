// Stand-in for Xamarin.Forms.GoogleMaps: the map keeps its pins, circles and camera, tells when the
// camera has come to rest after a move, and a tap on the map or a pin reaches it through
// SendMapClicked / SendPinClicked, as the renderer delivers it; Google's tiles and geocoding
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
        internal BitmapDescriptor(string id, View view = null)
        {
            Id = id;
            View = view;
        }

        public string Id { get; }

        /// <summary>The view drawn as the icon, for a descriptor made from a view.</summary>
        public View View { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBundle(string bundleName) => new BitmapDescriptor(bundleName);

        public static BitmapDescriptor FromView(View view) => new BitmapDescriptor(null, view);
    }

    public sealed class CameraUpdate
    {
        internal CameraUpdate(Position position, double zoom, bool keepsZoom = false)
        {
            Position = position;
            Zoom = zoom;
            KeepsZoom = keepsZoom;
        }

        public Position Position { get; }
        public double Zoom { get; }

        /// <summary>The update moves the camera only, leaving the zoom as it is.</summary>
        internal bool KeepsZoom { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewPositionZoom(Position position, double zoomlv) => new CameraUpdate(position, zoomlv);

        public static CameraUpdate NewPosition(Position position) => new CameraUpdate(position, 0, true);
    }

    /// <summary>Where the camera stands: its target and zoom.</summary>
    public sealed class CameraPosition
    {
        public CameraPosition(Position target, double zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        public Position Target { get; }
        public double Zoom { get; }
    }

    public enum AnimationStatus { Canceled, Finished }

    public enum PinType { Place }

    public class Pin : BindableObject
    {
        public PinType Type { get; set; }
        public Position Position { get; set; }
        public string Label { get; set; }
        public BitmapDescriptor Icon { get; set; }
        public Point Anchor { get; set; } = new Point(0.5, 1);
        public bool IsVisible { get; set; } = true;

        /// <summary>The app's own object carried by the pin.</summary>
        public object Tag { get; set; }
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

    public sealed class PinClickedEventArgs : EventArgs
    {
        internal PinClickedEventArgs(Pin pin)
        {
            Pin = pin;
        }

        public Pin Pin { get; }

        /// <summary>Set by a handler that dealt with the tap, so the map does not show the pin's info window.</summary>
        public bool Handled { get; set; }
    }

    public sealed class CameraIdledEventArgs : EventArgs
    {
        internal CameraIdledEventArgs(CameraPosition position)
        {
            Position = position;
        }

        public CameraPosition Position { get; }
    }

    public sealed class UiSettings
    {
        public bool ZoomControlsEnabled { get; set; } = true;
    }

    public partial class Map : View
    {
        public Map()
        {
            Pins = new ObservableCollection<Pin>();
        }

        public IList<Pin> Pins { get; }
        public IList<Circle> Circles { get; } = new ObservableCollection<Circle>();
        public UiSettings UiSettings { get; } = new UiSettings();
        public CameraUpdate InitialCameraUpdate { get; set; }
        public MapType MapType { get; set; }
        public MapStyle MapStyle { get; set; }

        /// <summary>
        /// Where the camera stands: the initial update until the camera is moved; before either,
        /// the whole world (zoom 0 over 0,0).
        /// </summary>
        public CameraPosition CameraPosition
        {
            get
            {
                var camera = _camera ?? InitialCameraUpdate;
                return camera == null ? new CameraPosition(new Position(0, 0), 0) : new CameraPosition(camera.Position, camera.Zoom);
            }
        }

        private CameraUpdate _camera;

        public event EventHandler<MapClickedEventArgs> MapClicked;
        public event EventHandler<PoiClickedEventArgs> PoiClicked;
        public event EventHandler<PinClickedEventArgs> PinClicked;

        /// <summary>Raised once the camera has come to rest after a move.</summary>
        public event EventHandler<CameraIdledEventArgs> CameraIdled;

        public Task MoveCamera(CameraUpdate cameraUpdate)
        {
            Move(cameraUpdate);
            return Task.CompletedTask;
        }

        public Task<AnimationStatus> AnimateCamera(CameraUpdate cameraUpdate)
        {
            Move(cameraUpdate);
            return Task.FromResult(AnimationStatus.Finished);
        }

        private void Move(CameraUpdate cameraUpdate)
        {
            _camera = cameraUpdate.KeepsZoom ? new CameraUpdate(cameraUpdate.Position, CameraPosition.Zoom) : cameraUpdate;
            // The camera comes to rest after the move has been handed back, as on the phone.
            Device.BeginInvokeOnMainThread(() => CameraIdled?.Invoke(this, new CameraIdledEventArgs(CameraPosition)));
        }

        /// <summary>A tap on a pin, as the renderer delivers it; true when a handler dealt with it.</summary>
        public bool SendPinClicked(Pin pin)
        {
            var args = new PinClickedEventArgs(pin);
            PinClicked?.Invoke(this, args);
            return args.Handled;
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
