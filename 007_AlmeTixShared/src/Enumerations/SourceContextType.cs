namespace AlmeTix.Shared.Enumerations
{
    /// <summary>
    /// Where a user action began, for tracking. Values may be stored by number, so add new ones
    /// only at the end. "Descrepancy" is used as spelled.
    /// </summary>
    public enum SourceContextType
    {
        ProductPage,
        SearchResultsPage,
        FavouritesPage,
        CategorySearch,
        KeywordSearch,
        Filter,
        Sort,
        Homepage,
        SaleClearance,
        SEOBanner,
        NextPage,
        ImageSearch,
        Bag,
        Sofas,
        SofasSwatch,
        IntelRecs,
        Branch,
        Barcode,
        SavedForLater,
        UnknownSource,
        MonetateBanner,
        Descrepancy,
        EnrichedSearch,
        MissionBlock,
        Storefront,
        SaleEvent,
        CollectInStore,
        PlpProductPeek
    }
}
