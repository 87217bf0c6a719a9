namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// Who a gift card goes to: name, message and the postal address, found by postcode or typed
    /// in by hand.
    /// </summary>
    public class GiftCardRecipientDetails
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Message { get; set; }
        public string HouseName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string Postcode { get; set; }
        public bool IsValidPostCode { get; set; }
        public bool IsValidManualEntry { get; set; }
    }
}
