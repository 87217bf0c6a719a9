namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A product recommended to the customer, as analytics reports it.
    /// </summary>
    public class RecommendedItem
    {
        public string ItemNumber { get; set; }
        public string ProductTitle { get; set; }
        public string ProductType { get; set; }
        public string Price { get; set; }
    }
}
