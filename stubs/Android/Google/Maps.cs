// Stand-in for Xamarin.GooglePlayServices.Maps/Location/Basement and the maps utility library (Com.Google.Maps.Android.Clustering): a map that keeps its camera and markers; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback : IJavaObject
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public class MapView : FrameLayout
    {
        GoogleMap _map;

        public MapView(Context context) : base(context) { }
        public MapView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public void OnCreate(Bundle savedInstanceState) { }
        public void OnResume() { }
        public void OnPause() { }
        public void OnDestroy() { }
        public void OnLowMemory() { }
        public void OnSaveInstanceState(Bundle outState) { }

        public void GetMapAsync(IOnMapReadyCallback callback) =>
            new Handler(Looper.MainLooper).Post(() => callback.OnMapReady(_map ??= new GoogleMap()));
    }

    public sealed class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNone = 0, MapTypeNormal = 1, MapTypeSatellite = 2, MapTypeTerrain = 3, MapTypeHybrid = 4;
        readonly List<Marker> _markers = new List<Marker>();
        IOnCameraMoveListener _cameraMoveListener;
        IOnMarkerClickListener _markerClickListener;

        public int MapType { get; set; } = MapTypeNormal;
        public bool MyLocationEnabled { get; set; }
        public UiSettings UiSettings { get; } = new UiSettings();
        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2);
        public IReadOnlyList<Marker> Markers => _markers;

        public void MoveCamera(CameraUpdate update)
        {
            CameraPosition = update.Apply(CameraPosition);
            _cameraMoveListener?.OnCameraMove();
        }

        public void AnimateCamera(CameraUpdate update) => MoveCamera(update);

        public void AnimateCamera(CameraUpdate update, int durationMs, ICancelableCallback callback)
        {
            MoveCamera(update);
            callback?.OnFinish();
        }

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(this, options);
            _markers.Add(marker);
            return marker;
        }

        internal void Remove(Marker marker) => _markers.Remove(marker);
        public void Clear() => _markers.Clear();
        public void SetOnCameraMoveListener(IOnCameraMoveListener listener) => _cameraMoveListener = listener;
        public void SetOnCameraChangeListener(Java.Lang.Object listener) { }
        public void SetOnMarkerClickListener(IOnMarkerClickListener listener) => _markerClickListener = listener;
        public bool PerformMarkerClick(Marker marker) => _markerClickListener?.OnMarkerClick(marker) ?? false;

        public interface IOnCameraMoveListener : IJavaObject
        {
            void OnCameraMove();
        }

        public interface IOnMarkerClickListener : IJavaObject
        {
            bool OnMarkerClick(Marker marker);
        }

        public interface ICancelableCallback : IJavaObject
        {
            void OnCancel();
            void OnFinish();
        }
    }

    public sealed class UiSettings : Java.Lang.Object
    {
        public bool MyLocationButtonEnabled { get; set; } = true;
    }

    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal Func<CameraPosition, CameraPosition> Apply;
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate { Apply = _ => new CameraPosition(latLng, zoom) };
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int padding) => new CameraUpdate { Apply = p => new CameraPosition(bounds.Center, p.Zoom) };
    }
}

namespace Android.Gms.Maps.Model
{
    public sealed class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude) => (Latitude, Longitude) = (latitude, longitude);
        public double Latitude { get; }
        public double Longitude { get; }
    }

    public sealed class LatLngBounds : Java.Lang.Object
    {
        public LatLngBounds(LatLng southwest, LatLng northeast) => (Southwest, Northeast) = (southwest, northeast);
        public LatLng Southwest { get; }
        public LatLng Northeast { get; }
        public LatLng Center => new LatLng((Southwest.Latitude + Northeast.Latitude) / 2, (Southwest.Longitude + Northeast.Longitude) / 2);
        public bool Contains(LatLng point) => point.Latitude >= Southwest.Latitude && point.Latitude <= Northeast.Latitude && point.Longitude >= Southwest.Longitude && point.Longitude <= Northeast.Longitude;

        public sealed class Builder : Java.Lang.Object
        {
            readonly List<LatLng> _points = new List<LatLng>();
            public Builder Include(LatLng point) { _points.Add(point); return this; }

            public LatLngBounds Build() => _points.Count == 0
                ? throw new Java.Lang.IllegalStateException("no included points")
                : new LatLngBounds(new LatLng(_points.Min(p => p.Latitude), _points.Min(p => p.Longitude)), new LatLng(_points.Max(p => p.Latitude), _points.Max(p => p.Longitude)));
        }
    }

    public sealed class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target, float zoom) => (Target, Zoom) = (target, zoom);
        public LatLng Target { get; }
        public float Zoom { get; }
    }

    public sealed class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(Bitmap bitmap) => Bitmap = bitmap;
        public Bitmap Bitmap { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBitmap(Bitmap image) => new BitmapDescriptor(image);
        public static BitmapDescriptor DefaultMarker() => new BitmapDescriptor(null);
    }

    public sealed class MarkerOptions : Java.Lang.Object
    {
        public LatLng Position { get; private set; }
        public BitmapDescriptor Icon { get; private set; }
        public string Title { get; private set; }
        public string Snippet { get; private set; }
        public MarkerOptions SetPosition(LatLng position) { Position = position; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor icon) { Icon = icon; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions SetSnippet(string snippet) { Snippet = snippet; return this; }
    }

    public sealed class Marker : Java.Lang.Object
    {
        readonly Android.Gms.Maps.GoogleMap _map;

        internal Marker(Android.Gms.Maps.GoogleMap map, MarkerOptions options)
        {
            _map = map;
            Position = options.Position;
            Icon = options.Icon;
            Title = options.Title;
            Snippet = options.Snippet;
        }

        public LatLng Position { get; set; }
        public BitmapDescriptor Icon { get; private set; }
        public string Title { get; set; }
        public string Snippet { get; set; }
        public void SetIcon(BitmapDescriptor icon) => Icon = icon;
        public void Remove() => _map.Remove(this);
    }
}

namespace Android.Gms.Common.Apis
{
    public class Api : Java.Lang.Object
    {
    }

    public class GoogleApiClient : Java.Lang.Object
    {
        readonly List<IConnectionCallbacks> _callbacks;

        GoogleApiClient(List<IConnectionCallbacks> callbacks) => _callbacks = callbacks;

        public bool IsConnected { get; private set; }

        public void Connect() => new Handler(Looper.MainLooper).Post(() =>
        {
            if (IsConnected) return;
            IsConnected = true;
            foreach (var c in _callbacks) c.OnConnected(null);
        });

        public void Disconnect() => IsConnected = false;

        public interface IConnectionCallbacks : IJavaObject
        {
            void OnConnected(Bundle connectionHint);
            void OnConnectionSuspended(int cause);
        }

        public interface IOnConnectionFailedListener : IJavaObject
        {
            void OnConnectionFailed(Android.Gms.Common.ConnectionResult result);
        }

        public sealed class Builder : Java.Lang.Object
        {
            readonly List<IConnectionCallbacks> _callbacks = new List<IConnectionCallbacks>();
            public Builder(Context context) { }
            public Builder AddApi(Api api) => this;
            public Builder AddConnectionCallbacks(IConnectionCallbacks callbacks) { _callbacks.Add(callbacks); return this; }
            public Builder AddOnConnectionFailedListener(IOnConnectionFailedListener listener) => this;
            public GoogleApiClient Build() => new GoogleApiClient(_callbacks);
        }
    }
}

namespace Android.Gms.Location
{
    public static class LocationServices
    {
        public static readonly Android.Gms.Common.Apis.Api API = new Android.Gms.Common.Apis.Api();
    }
}

namespace Com.Google.Maps.Android.Clustering
{
    using global::Android.Gms.Maps;

    public interface IClusterItem : IJavaObject
    {
        LatLng Position { get; }
        string Title { get; }
        string Snippet { get; }
    }

    public interface ICluster : IJavaObject
    {
        LatLng Position { get; }
        ICollection<Java.Lang.Object> Items { get; }
        int Size { get; }
    }

    public class ClusterManager : Java.Lang.Object, GoogleMap.IOnMarkerClickListener
    {
        readonly GoogleMap _map;
        readonly List<Java.Lang.Object> _items = new List<Java.Lang.Object>();
        IOnClusterClickListener _clusterClick;
        IOnClusterItemClickListener _itemClick;

        public ClusterManager(Context context, GoogleMap map)
        {
            _map = map;
            Renderer = new View.DefaultClusterRenderer(context, map, this);
        }

        public View.DefaultClusterRenderer Renderer { get; set; }
        public Algo.IAlgorithm Algorithm { get; set; } = new Algo.NonHierarchicalDistanceBasedAlgorithm();

        public void AddItem(Java.Lang.Object item) => _items.Add(item);
        public void ClearItems() => _items.Clear();
        public void SetOnClusterClickListener(IOnClusterClickListener listener) => _clusterClick = listener;
        public void SetOnClusterItemClickListener(IOnClusterItemClickListener listener) => _itemClick = listener;
        public void Cluster() => Renderer.Render(_items);

        public bool OnMarkerClick(Marker marker)
        {
            var item = Renderer.GetClusterItem(marker);
            return item != null && (_itemClick?.OnClusterItemClick(item) ?? false);
        }

        public interface IOnClusterClickListener : IJavaObject
        {
            bool OnClusterClick(ICluster cluster);
        }

        public interface IOnClusterItemClickListener : IJavaObject
        {
            bool OnClusterItemClick(Java.Lang.Object item);
        }
    }
}

namespace Com.Google.Maps.Android.Clustering.Algo
{
    public interface IAlgorithm : IJavaObject
    {
    }

    public class NonHierarchicalDistanceBasedAlgorithm : Java.Lang.Object, IAlgorithm
    {
    }
}

namespace Com.Google.Maps.Android.Clustering.View
{
    using global::Android.Gms.Maps;

    public class DefaultClusterRenderer : Java.Lang.Object
    {
        readonly GoogleMap _map;
        readonly Dictionary<Java.Lang.Object, Marker> _markers = new Dictionary<Java.Lang.Object, Marker>();

        public DefaultClusterRenderer(Context context, GoogleMap map, ClusterManager clusterManager) => _map = map;

        protected virtual void OnBeforeClusterItemRendered(Java.Lang.Object item, MarkerOptions markerOptions) { }
        protected virtual int GetBucket(ICluster cluster) => cluster.Size;
        protected virtual int GetColor(int clusterSize) => unchecked((int)0xff0099cc);
        public Marker GetMarker(Java.Lang.Object item) => _markers.TryGetValue(item, out var m) ? m : null;
        internal Java.Lang.Object GetClusterItem(Marker marker) => _markers.FirstOrDefault(p => p.Value == marker).Key;

        internal void Render(IEnumerable<Java.Lang.Object> items)
        {
            foreach (var m in _markers.Values) m.Remove();
            _markers.Clear();
            foreach (var item in items)
            {
                var options = new MarkerOptions();
                if (item is IClusterItem clusterItem) options.SetPosition(clusterItem.Position).SetTitle(clusterItem.Title).SetSnippet(clusterItem.Snippet);
                OnBeforeClusterItemRendered(item, options);
                _markers[item] = _map.AddMarker(options);
            }
        }
    }
}
