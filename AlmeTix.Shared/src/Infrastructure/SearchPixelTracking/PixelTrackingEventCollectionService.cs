using System.Collections.Generic;

namespace AlmeTix.Shared.Infrastructure.SearchPixelTracking
{
    /// <summary>
    /// Holds the pixel tracking URLs sent since the last CollectEvents call.
    /// </summary>
    public class PixelTrackingEventCollectionService : IPixelTrackingEventCollectionService
    {
        private readonly object _lock = new object();
        private List<string> _events = new List<string>();

        public void TrackEvent(string url)
        {
            lock (_lock)
            {
                _events.Add(url);
            }
        }

        public List<string> CollectEvents()
        {
            lock (_lock)
            {
                var events = _events;
                _events = new List<string>();
                return events;
            }
        }
    }
}
