using System;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// Who an e-voucher goes to.
    /// </summary>
    public class EvoucherRecipientDetails
    {
        public string SenderName { get; set; }
        public string RecipientName { get; set; }
        public string RecipientEmail { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// The day the e-voucher is emailed; null sends it straight away.
        /// </summary>
        public DateTime? DeliveryDate { get; set; }
    }
}
