namespace AlmeTix.Shared.BloomreachPixel
{
    /// <summary>
    /// One event for Bloomreach's tracking pixel: a search, a product view or an order.
    /// </summary>
    public class PixelTrackData
    {
        /// <summary>
        /// searchTerm is what the event is about (a search term, page, category or product name),
        /// groupType the page or group it belongs to; direct is passed on to the tracking service.
        /// </summary>
        public PixelTrackData(PixelTrackType pixelTrackType, bool direct = true, string searchTerm = null, string groupType = null, string url = null)
        {
            PixelTrackType = pixelTrackType;
            EventType = pixelTrackType.ToString();
            Direct = direct;
            SearchTerm = searchTerm;
            GroupType = groupType;
            Url = url;
        }

        public PixelTrackType PixelTrackType { get; }
        public bool Direct { get; }
        public string Url { get; set; }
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
