using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// The enriched product list filters configured for the app.
    /// </summary>
    public class EnrichedFiltersResponse
    {
        public List<SearchCategoryHorizontalFilterConfig> SearchCategoryHorizontalFilterConfigs { get; set; }
        public List<SearchCategoryThumbnail> SearchCategoryThumbnails { get; set; }
    }

    /// <summary>
    /// Category lists (by their addresses) that show the horizontal filter bar, and the step of
    /// their price picker.
    /// </summary>
    public class SearchCategoryHorizontalFilterConfig
    {
        public List<string> SearchCategoryHorizontalFilterUrls { get; set; }
        public int PriceFilterPickerStepSize { get; set; } = 1;
    }
}
