using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// The enriched product list filters configured for the app.
    /// </summary>
    public class EnrichedFiltersResponse
    {
        public List<SearchCategoryThumbnail> SearchCategoryThumbnails { get; set; }
        public List<SearchCategoryHorizontalFilterConfig> SearchCategoryHorizontalFilterConfigs { get; set; }
    }

    /// <summary>
    /// The search categories (by URL) that show the horizontal filter bar, and the price picker's
    /// step there.
    /// </summary>
    public class SearchCategoryHorizontalFilterConfig
    {
        public List<string> SearchCategoryHorizontalFilterUrls { get; set; }
        public int PriceFilterPickerStepSize { get; set; } = 1;
    }
}
