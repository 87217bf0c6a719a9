using System;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// How and when a gift card is delivered: by standard delivery, or on the chosen date.
    /// </summary>
    public class GiftCardDeliveryDetails
    {
        public bool IsStandardDelivery { get; set; }
        public DateTime? DeliveryDate { get; set; }
    }
}
