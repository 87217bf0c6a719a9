using System;

namespace AlmeTix.Shared.SaleEvent.Admin
{
    /// <summary>
    /// Carries the sale event that changed.
    /// </summary>
    public class EventEventArgs : EventArgs
    {
        public EventEventArgs(Event @event)
        {
            Event = @event;
        }

        public Event Event { get; }
    }
}
