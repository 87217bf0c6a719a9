namespace AlmeTix.Shared.BloomreachPixel
{
    /// <summary>
    /// One event for Bloomreach's tracking pixel: a search, a product view or an order.
    /// </summary>
    public class PixelTrackData
    {
        /// <summary>
        /// direct tells whether the event was sent straight from a page (a view) rather than from
        /// a user action; url is the page or term the event belongs to.
        /// </summary>
        public PixelTrackData(PixelTrackType type, bool direct = false, string url = null, string searchTerm = null)
        {
            Type = type;
            Direct = direct;
            Url = url;
            SearchTerm = searchTerm;
        }

        public PixelTrackType Type { get; }
        public bool Direct { get; }
        public string Url { get; }
        public string EventType { get; set; }
        public string GroupType { get; set; }
        public string SearchTerm { get; set; }
        public string TypedSearch { get; set; }
        public string ProductID { get; set; }
        public string ProductName { get; set; }
        public string ProductSKU { get; set; }
        public string Category { get; set; }
        public string CategoryID { get; set; }
        public AlmeTix.Shared.Services.Order.SessionBag Bag { get; set; }
        public string OrderID { get; set; }
    }

    public enum PixelTrackType
    {
        Action,
        Category,
        CategoryPage,
        Custom,
        EventTracking,
        HomepageLanding,
        KeywordSearch,
        Navigate,
        PixelTrackCart,
        PlpPage,
        ProductViewed,
        Purchase,
        Search,
        UserAction,
        ViewProduct,
        VisitPage
    }
}
