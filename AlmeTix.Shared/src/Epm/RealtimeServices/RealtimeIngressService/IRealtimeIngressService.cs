/*
 * Sends an event type with a read-only list of SKUs asynchronously, and offers a reset.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Epm.RealtimeServices.RealtimeIngressService
{
    public interface IRealtimeIngressService
    {
        Task TrackEventAsync(string eventType, IReadOnlyList<string> productSku);
        void ResetService();
    }
}
