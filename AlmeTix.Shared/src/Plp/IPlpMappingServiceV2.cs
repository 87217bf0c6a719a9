/*
 * Has the same members as IPlpMappingService but imports the Epm Plp models namespace instead of
 * the shared Models namespace, so its SearchItem can resolve to a different type and the two
 * mappings are not interchangeable.
 */
using System.Collections.Generic;
using AlmeTix.Shared.ColorPopup;
using AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using AlmeTix.Shared.Plp.Item;

namespace AlmeTix.Shared.Plp
{
    public interface IPlpMappingServiceV2
    {
        IList<DefaultPlpItem> MapSearchResultsToPlpItems(IList<SearchItem> searchItems, string productImageBaseUrl, string swatchImageBaseUrl,
            string resolutionSuffix, bool shouldShowColorChips);

        IReadOnlyList<ColorPopupOption> MapSearchItemToProductColorSelectListItems(
            SearchItem searchItem,
            string colorSelectorImageBaseUrl,
            string colorSelectorFallbackImageBaseUrl);

        string GetTitleFromSearchItem(SearchItem searchItem);
    }
}
