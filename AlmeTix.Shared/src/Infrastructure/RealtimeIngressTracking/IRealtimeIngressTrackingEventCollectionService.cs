/*
 * Collects RealtimeIngressGaEvent records one at a time and returns the latest as a read-only
 * list, so readers cannot change the collection through it.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Epm.RealtimeServices.RealtimeIngressService.Models;

namespace AlmeTix.Shared.Infrastructure.RealtimeIngressTracking
{
    public interface IRealtimeIngressTrackingEventCollectionService
    {
        void RecordEvent(RealtimeIngressGaEvent gaEvent);
        IReadOnlyList<RealtimeIngressGaEvent> GetLatestEvents();
    }
}
