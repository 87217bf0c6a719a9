namespace AlmeTix.Shared.BloomreachPixel
{
    /// <summary>
    /// One event for Bloomreach's tracking pixel: a search, a product view or an order.
    /// </summary>
    public class PixelTrackData
    {
        public string EventType { get; set; }
        public string GroupType { get; set; }
        public string SearchTerm { get; set; }
        public string TypedSearch { get; set; }
        public string ProductID { get; set; }
        public string ProductName { get; set; }
        public string ProductSKU { get; set; }
        public string Category { get; set; }
        public string CategoryID { get; set; }
        public string Bag { get; set; }
        public string OrderID { get; set; }
    }
}
