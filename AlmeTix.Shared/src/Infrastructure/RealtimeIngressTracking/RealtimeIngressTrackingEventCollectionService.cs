using System.Collections.Generic;
using AlmeTix.Shared.Epm.RealtimeServices.RealtimeIngressService.Models;

namespace AlmeTix.Shared.Infrastructure.RealtimeIngressTracking
{
    /// <summary>
    /// Keeps the most recent realtime ingress events, newest first.
    /// </summary>
    public class RealtimeIngressTrackingEventCollectionService : IRealtimeIngressTrackingEventCollectionService
    {
        private const int MaxEvents = 50;
        private readonly List<RealtimeIngressGaEvent> _events = new List<RealtimeIngressGaEvent>();

        public void RecordEvent(RealtimeIngressGaEvent gaEvent)
        {
            lock (_events)
            {
                _events.Insert(0, gaEvent);
                if (_events.Count > MaxEvents)
                {
                    _events.RemoveAt(MaxEvents);
                }
            }
        }

        public IReadOnlyList<RealtimeIngressGaEvent> GetLatestEvents()
        {
            lock (_events)
            {
                return _events.ToArray();
            }
        }
    }
}
