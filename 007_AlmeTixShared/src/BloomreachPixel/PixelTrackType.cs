namespace AlmeTix.Shared.BloomreachPixel
{
    /// <summary>
    /// The kind of a pixel event; its name is sent as the event type.
    /// </summary>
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
