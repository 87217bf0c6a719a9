using System;
using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// The ways a gift card style can be delivered: standard delivery (when it has a text) and
    /// delivery on one of the nominated dates; cards worth SignatureRequiredFromPrice or more need
    /// a signature.
    /// </summary>
    public class GiftCardDeliveryOptions
    {
        public string StandardDeliveryText { get; set; }
        public string NominatedDayDeliveryText { get; set; }
        public List<DateTime> NominatedDeliveryDates { get; set; } = new List<DateTime>();
        public double? SignatureRequiredFromPrice { get; set; }
    }
}
