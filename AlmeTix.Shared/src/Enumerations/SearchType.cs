/*
 * Search kinds numbered in order from Undefined at zero; the explicit values 3 to 6 and 14 equal
 * the positions those members would get anyway.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum SearchType
    {
        Undefined,
        Category,
        Keyword,
        ClearanceCategory = 3,
        ClearanceKeyword = 4,
        SaleCategory = 5,
        SaleKeyword = 6,
        ItemNumbers,
        StoreFront,
        BrandsAZ,
        PID,
        MissionSearchLinks,
        OSA,
        SBC,
        /// <summary>
        /// Members after Promotion follow on as 15, 16 and so on, so inserting a member above
        /// shifts every later number.
        /// </summary>
        Promotion = 14,
        SaleEventKeyword,
        SaleEventCategory,
        Discover,
        Advertising,
        CMSCategory,
        PDP,
        RelatedItemSearch,
        FreeTypeSearch,
        // The kinds of page the EPM search answers with (its SearchResponse.SearchType).
        Sales,
        SaleRoot,
        SaleTheme,
        Clearance,
        ClearanceRoot,
        ClearanceTheme,
        ProductDetail,
        SaleEvent,
        SaleEventRoot,
        SaleEventTheme,
        FashionHub,
        FashionHubTheme,
        Redirect,
        Visual,
        HeatmapCollectionResults,
        ERecEditorial,
    }
}
