namespace AlmeTix.Shared.Epm.RealtimeServices.RealtimeIngressService.Models
{
    /// <summary>
    /// An analytics event recorded for the realtime ingress service.
    /// </summary>
    public class RealtimeIngressGaEvent
    {
        /// <summary>
        /// Title of the event in the debug menu list: the event's type name, as the event carries no name of its own.
        /// </summary>
        public string GetFormattedTitleText() => GetType().Name;
    }
}
