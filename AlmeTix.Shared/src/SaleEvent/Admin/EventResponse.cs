using System.Collections.Generic;

namespace AlmeTix.Shared.SaleEvent.Admin
{
    /// <summary>
    /// The admin service's live sale events; the first is the current one.
    /// </summary>
    public class EventResponse
    {
        public List<Event> Events { get; set; } = new List<Event>();
    }
}
