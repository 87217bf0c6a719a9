namespace AlmeTix.Shared.Epm.RealtimeServices.RealtimeIngressService.Models
{
    /// <summary>
    /// An analytics event recorded for the realtime ingress service.
    /// </summary>
    public class RealtimeIngressGaEvent
    {
    }
}
