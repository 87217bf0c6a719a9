using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.ColorPopup;
using AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;
using AlmeTix.Shared.Plp.Item;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// Maps EPM search items into product list tiles: a tile's colours are the item's colourways
    /// (or the item itself when it has none), each pictured as its item number with dashes
    /// removed and ".jpg" on the base URL, as ColorPopupMappingService does.
    /// </summary>
    public class PlpMappingServiceV2 : IPlpMappingServiceV2
    {
        public IList<DefaultPlpItem> MapSearchResultsToPlpItems(IList<SearchItem> searchItems, string productImageBaseUrl, string swatchImageBaseUrl,
            string resolutionSuffix, bool shouldShowColorChips)
        {
            return searchItems.Select(searchItem => new DefaultPlpItem
            {
                ItemNumber = searchItem.ItemNumber,
                Brand = searchItem.ProductSummary?.Brand,
                ProductName = GetTitleFromSearchItem(searchItem),
                ShouldShowColorChips = shouldShowColorChips,
                Colors = Colourways(searchItem).Select(colourway => new PlpItemColor
                {
                    Name = colourway.Colour,
                    Title = colourway.Title ?? GetTitleFromSearchItem(searchItem),
                    Department = searchItem.ProductSummary?.Department,
                    ImageUrl = Image(productImageBaseUrl, colourway.ItemNumber) + resolutionSuffix
                }).ToList()
            }).ToList();
        }

        public IReadOnlyList<ColorPopupOption> MapSearchItemToProductColorSelectListItems(SearchItem searchItem, string colorSelectorImageBaseUrl, string colorSelectorFallbackImageBaseUrl)
        {
            return Colourways(searchItem).Select(colourway => new ColorPopupOption
            {
                Color = colourway.Colour,
                ItemNumber = colourway.ItemNumber,
                ImageUrl = colorSelectorImageBaseUrl != null ? Image(colorSelectorImageBaseUrl, colourway.ItemNumber) : null,
                FallbackImageUrl = Image(colorSelectorFallbackImageBaseUrl, colourway.ItemNumber)
            }).ToList();
        }

        public string GetTitleFromSearchItem(SearchItem searchItem)
            => searchItem.Title ?? searchItem.Colourways?.FirstOrDefault(c => !string.IsNullOrEmpty(c.Title))?.Title;

        private static IEnumerable<Colourway> Colourways(SearchItem searchItem)
            => searchItem.Colourways?.Any() == true
                ? searchItem.Colourways.OrderBy(c => c.SearchPosition)
                : new[] { new Colourway { ItemNumber = searchItem.ItemNumber, Title = searchItem.Title } };

        private static string Image(string baseUrl, string itemNumber) => baseUrl + itemNumber?.Replace("-", string.Empty) + ".jpg";
    }
}
