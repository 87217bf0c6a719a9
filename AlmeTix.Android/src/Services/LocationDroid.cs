using System;
using System.Threading.Tasks;
using AlmeTix.Shared.Infrastructure.Location;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Essentials;

namespace AlmeTix.Android.Services
{
    /// <summary>
    /// The device's position through Xamarin.Essentials (last known fix first, else a new one),
    /// and distances in metres as Android measures them.
    /// </summary>
    public class LocationDroid : ILocation
    {
        private readonly IUITestBackdoorService _uiTestBackdoorService;

        public LocationDroid(IUITestBackdoorService uiTestBackdoorService)
        {
            _uiTestBackdoorService = uiTestBackdoorService;
        }

        public async Task TryGetLocationAsync(Action<Position> foundLocationAction)
        {
            Xamarin.Essentials.Location location;
            try
            {
                location = await Geolocation.GetLastKnownLocationAsync() ?? await Geolocation.GetLocationAsync();
            }
            catch (Exception)
            {
                // No permission, no provider or location turned off: no position is found.
                return;
            }

            if (location != null)
            {
                foundLocationAction?.Invoke(new Position { Latitude = location.Latitude, Longitude = location.Longitude });
            }
        }

        public float CalculateDistanceFromPosition(Position location1, Position location2)
        {
            var results = new float[1];
            global::Android.Locations.Location.DistanceBetween(
                location1.Latitude, location1.Longitude, location2.Latitude, location2.Longitude, results);
            return results[0];
        }

        public bool UseLocationDuringUITest() => _uiTestBackdoorService.IsUITest;
    }
}
