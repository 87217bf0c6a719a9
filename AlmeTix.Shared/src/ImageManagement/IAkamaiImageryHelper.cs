/*
 * Rewrites image URLs: Resize and ResizeAll apply one width to one or many URLs, and
 * ConvertImageUrlToAkamai converts a single URL.
 */
using System.Collections.Generic;

namespace AlmeTix.Shared.ImageManagement
{
    public interface IAkamaiImageryHelper
    {
        string Resize(string url, int width);
        IEnumerable<string> ResizeAll(IEnumerable<string> urls, int width);
        string ConvertImageUrlToAkamai(string url);
    }
}
