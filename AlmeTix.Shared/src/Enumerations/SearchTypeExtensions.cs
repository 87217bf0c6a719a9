namespace AlmeTix.Shared.Enumerations
{
    /// <summary>
    /// Groups the search types: sale, clearance and sale event searches each come as a category
    /// and a keyword search.
    /// </summary>
    public static class SearchTypeExtensions
    {
        public static bool IsSale(this SearchType searchType)
        {
            return searchType == SearchType.SaleCategory || searchType == SearchType.SaleKeyword;
        }

        public static bool IsClearance(this SearchType searchType)
        {
            return searchType == SearchType.ClearanceCategory || searchType == SearchType.ClearanceKeyword;
        }

        public static bool IsSaleClearance(this SearchType searchType)
        {
            return searchType.IsSale() || searchType.IsClearance();
        }

        public static bool IsSaleEvent(this SearchType searchType)
        {
            return searchType == SearchType.SaleEventCategory || searchType == SearchType.SaleEventKeyword;
        }

        public static bool IsKeyword(this SearchType searchType)
        {
            return searchType == SearchType.Keyword
                || searchType == SearchType.ClearanceKeyword
                || searchType == SearchType.SaleKeyword
                || searchType == SearchType.SaleEventKeyword;
        }

        public static bool IsCategory(this SearchType searchType)
        {
            return searchType == SearchType.Category
                || searchType == SearchType.ClearanceCategory
                || searchType == SearchType.SaleCategory
                || searchType == SearchType.SaleEventCategory;
        }
    }
}
