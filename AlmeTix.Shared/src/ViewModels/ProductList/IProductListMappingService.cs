using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels.ProductColorSelector;

namespace AlmeTix.Shared.ViewModels.ProductList
{
    public interface IProductListMappingService
    {
        IList<ProductListItem> MapSearchResultsToProductListItems(IList<SearchItem> searchItems, string productImageBaseUrl, string colorImageBaseUrl);

        IList<ProductColorSelectListItem> MapSearchItemToProductColorSelectListItems(SearchItem searchItem, string colorSelectorImageBaseUrl, string colorSelectorFallbackImageBaseUrl);

        string GetTitleFromSearchItem(SearchItem searchItem);
    }
}

