namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// An address found for a postcode.
    /// </summary>
    public class PostcodeResponse
    {
        public string Postcode { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string Town { get; set; }
        public string County { get; set; }
    }
}
