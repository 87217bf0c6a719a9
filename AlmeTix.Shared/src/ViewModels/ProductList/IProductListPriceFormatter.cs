using System;
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.ViewModels.ProductList
{
    public interface IProductListPriceFormatter
    {
        string GetItemSetItemPrice(string price);

        string GetSaleWasPrice(IList<ItemInfoOption> itemOptions,
            ClearanceItemInfoItemHistory history);

        string GetSaleCurrentPrice(IList<ItemInfoOption> itemOptions);

        string GetSpecialOfferCurrentPrice(IList<ItemInfoOption> itemOptions);

        string GetSpecialEventCurrentPrice(SearchItem searchItem);

        string GetDiscountWasPrice(string price);

        string GetDiscountCurrentPrice(string price);

        string GetPrice(string price, string minPrice);

        (string minPrice, string maxPrice) GetHistoricalPrices(SearchItem searchItem);
    }
}

