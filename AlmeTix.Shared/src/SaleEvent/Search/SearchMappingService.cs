using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.SaleEvent.Search
{
    /// <summary>
    /// Turns a sale-event search answer into the shared search model the product list reads:
    /// products become search items and facets become search filters.
    /// </summary>
    public class SearchMappingService : ISearchMappingService
    {
        public Models.SearchResponse MapSearchResponse(SearchResponse response)
        {
            return new Models.SearchResponse
            {
                Search = new Models.Search
                {
                    SearchResults = new SearchResults { Items = response?.Products?.Select(MapProduct).ToList() ?? new List<SearchItem>() },
                    SearchFilter = response?.Facets?.Select(MapFacet).ToList() ?? new List<Models.SearchFilter>()
                }
            };
        }

        private static SearchItem MapProduct(SearchProduct product)
        {
            var options = product.Options ?? new List<Option>();
            // The lowest selling price is shown; the was price only when an option sells below its original price.
            var price = options.Select(o => o.SellingPrice ?? o.OriginalPrice).DefaultIfEmpty().Min();
            var wasPrice = options.Select(o => o.OriginalPrice).DefaultIfEmpty().Max();

            return new SearchItem
            {
                ItemNumber = product.ItemNumber,
                Name = product.Title,
                Brand = product.Brand,
                Department = product.Department,
                Colour = product.Colour,
                Composition = product.Composition,
                SearchImage = product.Imagery?.LargeImage ?? product.Imagery?.ThumbImage,
                SwatchImage = product.Imagery?.SwatchImage,
                Price = FormatPrice(price),
                WasPrice = wasPrice > price ? FormatPrice(wasPrice) : null,
                IsDiscount = wasPrice > price,
                ItemOptions = options.Select(MapOption).ToList(),
                History = new ClearanceItemInfoItemHistory
                {
                    PriceHistory = options.FirstOrDefault()?.PriceHistories?
                        .Select(h => new Models.PriceHistory { Date = h.Date?.ToString("o", CultureInfo.InvariantCulture), Price = FormatPrice(h.Price) })
                        .ToList() ?? new List<Models.PriceHistory>()
                }
            };
        }

        private static ItemInfoOption MapOption(Option option)
        {
            return new ItemInfoOption
            {
                Name = option.Title,
                OptionNumber = option.OptionNo,
                SaleEventOptionSizeCode = option.SizeCode,
                Price = FormatPrice(option.SellingPrice ?? option.OriginalPrice),
                OriginalPrice = FormatPrice(option.OriginalPrice),
                // The raw status code counts in StockStatus order.
                Stock = new Stock { Status = ((StockStatus)option.Status).ToString() }
            };
        }

        private static Models.SearchFilter MapFacet(Facet facet)
        {
            return new Models.SearchFilter
            {
                Name = facet.Code,
                DisplayName = facet.Title,
                FilterOptions = (facet.FacetItems ?? new List<FacetItem>())
                    .Where(i => !i.Hidden)
                    .Select(i => new FilterOption
                    {
                        Name = i.Title,
                        Value = i.Code,
                        Count = i.Count.ToString(CultureInfo.InvariantCulture),
                        Selected = i.Selected ? "true" : "false"
                    })
                    .ToList()
            };
        }

        private static string FormatPrice(decimal price) => price.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
