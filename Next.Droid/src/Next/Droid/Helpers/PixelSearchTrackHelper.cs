using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Next.Droid.Helpers
{
    /// <summary>
    /// Builds the category fields of a category page's pixel track from the category URL, e.g.
    /// "/shop/men/shirts?p=2" gives "shop/men/shirts", title "shirts", category "shop/men".
    /// </summary>
    public static class PixelSearchTrackHelper
    {
        // The URL's path without host, query and the slashes around it.
        public static string GetTrimmedCategoryURLForPixelTrack(string categoryUrl)
        {
            var url = categoryUrl ?? string.Empty;
            if (Uri.TryCreate(url, UriKind.Absolute, out var uri) && !string.IsNullOrEmpty(uri.Host))
            {
                url = uri.AbsolutePath;
            }
            return url.Split('?', '#')[0].Trim('/');
        }

        // The last part of the path.
        public static string GetCategoryTitleForPixelTrack(string trimmedUrl) =>
            (trimmedUrl ?? string.Empty).Split('/').LastOrDefault() ?? string.Empty;

        // The path above the title, or the title where there is nothing above it.
        public static string GetCategoryForPixelTrack(string trimmedUrl, string categoryTitle)
        {
            var index = (trimmedUrl ?? string.Empty).LastIndexOf('/');
            return index > 0 ? trimmedUrl.Substring(0, index) : categoryTitle ?? string.Empty;
        }

        // The category under its department, e.g. "men" and "shirts" give "men/shirts".
        public static string GetCategoryNameForPixelTrack(string categoryUrl, string departmentUrl, string category)
        {
            var name = string.IsNullOrEmpty(category) ? GetTrimmedCategoryURLForPixelTrack(categoryUrl) : category;
            if (string.IsNullOrEmpty(departmentUrl) || name.StartsWith(departmentUrl, StringComparison.OrdinalIgnoreCase))
            {
                return name;
            }
            return string.IsNullOrEmpty(name) ? departmentUrl : $"{departmentUrl}/{name}";
        }

        // The name in lower case with every run of other characters than letters and digits as one '-'.
        public static string GetCategoryIDForPixelTrack(string categoryName) =>
            Regex.Replace((categoryName ?? string.Empty).ToLowerInvariant(), "[^a-z0-9]+", "-").Trim('-');
    }
}
