using System.Collections.Generic;
using TinyMessenger;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.ViewModels.ProductColorSelector;

namespace AlmeTix.Shared.ViewModels.ProductList
{
    public interface IProductListMessengerService
    {
        void ProductSelected(SearchItem searchItem, string baseImageURL, bool isPlpClearanceItem, bool isSpecialEventItem);

        void GoToColorSelector(string itemNumber, string title, IList<ProductColorSelectListItem> productColors);

        void ProductListDidScroll(double verticalDelta, double verticalOffset, double contentHeight, int lastVisibleItemIndex);

        void MaxFavouriteItems();
    }
}

