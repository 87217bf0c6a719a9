/*
 * Records tracked URLs one at a time and returns the gathered URLs as a list.
 */
using System.Collections.Generic;

namespace AlmeTix.Shared.Infrastructure.SearchPixelTracking
{
    public interface IPixelTrackingEventCollectionService
    {
        void TrackEvent(string url);
        List<string> CollectEvents();
    }
}
