/*
 * Turns search results into list items and a search item into colour options, with image base
 * URLs, a resolution suffix and a colour chip flag passed in by the caller, and returns a title
 * for a search item.
 */
using System.Collections.Generic;
using AlmeTix.Shared.ColorPopup;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Plp.Item;

namespace AlmeTix.Shared.Plp
{
    public interface IPlpMappingService
    {
        IList<DefaultPlpItem> MapSearchResultsToPlpItems(IList<SearchItem> searchItems,
            string productImageBaseUrl,
            string swatchImageBaseUrl,
            string resolutionSuffix,
            bool shouldShowColorChips);

        /// <summary>
        /// The colour selector mapping takes a fallback base URL beside the main one.
        /// </summary>
        IReadOnlyList<ColorPopupOption> MapSearchItemToProductColorSelectListItems(
            SearchItem searchItem,
            string colorSelectorImageBaseUrl,
            string colorSelectorFallbackImageBaseUrl);

        string GetTitleFromSearchItem(SearchItem searchItem);
    }
}
