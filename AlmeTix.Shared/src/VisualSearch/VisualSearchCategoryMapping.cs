/*
 * Plain data record pairing SyteCategoryName with NextCategoryName, plus an
 * ExcludeFromVisualSearch flag.
 */
namespace AlmeTix.Shared.VisualSearch
{
    public class VisualSearchCategoryMapping
    {
        public string SyteCategoryName { get; set; }
        public string NextCategoryName { get; set; }
        public bool ExcludeFromVisualSearch { get; set; }
    }
}
