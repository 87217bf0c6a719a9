/*
 * Builds image URLs for a product colour: carousel items for the main view, zoom and zoom
 * thumbnail URL lists, and a single thumbnail for a set item.
 */
using AlmeTix.Shared.CmsBanner;
using AlmeTix.Shared.Models;
using System.Collections.Generic;
using AlmeTix.Shared.Models.Monetate;

namespace AlmeTix.Shared.Pdp
{
    public interface IPdpImageSetService
    {
        /// <summary>
        /// The three flags default to false, so callers pass only the clearance, evoucher or sale
        /// event cases that apply.
        /// </summary>
        IEnumerable<ImageCarouselItem> GenerateMainImageUrls(CustomColor activeColor, bool isNextUkSaleClearance = false, bool isEvoucher = false, bool isSaleEvent = false);
        IEnumerable<string> GenerateZoomImageUrls(CustomColor activeColor);
        IEnumerable<string> GenerateZoomThumbnailImageUrls(CustomColor activeColor);
        string GenerateSetItemThumbnailUrl(CustomColor activeColor);
    }
}
