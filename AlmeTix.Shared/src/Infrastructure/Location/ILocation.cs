/*
 * Gets the device position asynchronously through a callback, as the Task carries no result,
 * computes a float distance between two positions, and reports whether location is used during UI
 * tests.
 */
using System;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Infrastructure.Location
{
    public interface ILocation
    {
        Task TryGetLocationAsync(Action<Position> foundLocationAction);
        float CalculateDistanceFromPosition(Position location1, Position location2);
        bool UseLocationDuringUITest();
    }
}
