using System;

namespace AlmeTix.Shared.SaleEvent.Admin
{
    /// <summary>
    /// The visitor's sale-event session: its id, the visitor's slot in the event and when the
    /// session ends.
    /// </summary>
    public class SaleEventSessionResponse
    {
        public string Session { get; set; }
        public SaleEventSlotStatus SlotStatus { get; set; }
        public DateTime? ExpiryDate { get; set; }
    }
}
