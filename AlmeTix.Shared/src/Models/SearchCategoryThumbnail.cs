using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// Thumbnails for filter options on the search categories whose URLs are listed. ImagePath is a
    /// format string taking the filter name, the image size and the option value as {0}, {1} and
    /// {2}, under the CDN's "searchCategoryThumbnails" folder.
    /// </summary>
    public class SearchCategoryThumbnail
    {
        public List<string> SearchCategoryUrl { get; set; } = new List<string>();
        public string ImagePath { get; set; }
        public List<ThumbnailFilter> Filters { get; set; } = new List<ThumbnailFilter>();

        /// <summary>
        /// A filter that shows thumbnails, with the image size for each kind of client ("apps"...).
        /// </summary>
        public class ThumbnailFilter
        {
            public string FilterName { get; set; }
            public List<ThumbnailSize> ThumbnailSizes { get; set; } = new List<ThumbnailSize>();
        }

        public class ThumbnailSize
        {
            public string ClientType { get; set; }
            public string ImageSize { get; set; }
        }
    }
}
