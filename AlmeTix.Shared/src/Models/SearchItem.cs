using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// One product of a search or product list result, with its colour variants, set items, size
    /// options and price history.
    /// </summary>
    public class SearchItem
    {
        public string ItemNumber { get; set; }
        public string PetiteItemNumber { get; set; }
        public string TallItemNumber { get; set; }
        public string PlusItemNumber { get; set; }
        public string Name { get; set; }
        public string ProductName { get; set; }
        public string ProductType { get; set; }
        public string Type { get; set; }
        public string Brand { get; set; }
        public string Department { get; set; }
        public string Category { get; set; }
        public string Colour { get; set; }
        public string Url { get; set; }
        public string ApiUrl { get; set; }
        public string SearchImage { get; set; }
        public string SwatchImage { get; set; }
        public string SearchDescription { get; set; }
        public string TPStyleDescription { get; set; }
        public string TPSearchDescription { get; set; }
        public string Composition { get; set; }
        public string ItemFit { get; set; }
        public string NewIn { get; set; }
        public string Price { get; set; }
        public string MinPrice { get; set; }
        public string WasPrice { get; set; }
        public string OriginalMinPrice { get; set; }
        public string OriginalMaxPrice { get; set; }
        public string FurtherReductions { get; set; }
        public string SearchPosition { get; set; }
        public MarkdownType MarkdownType { get; set; }
        public SearchType SearchType { get; set; }
        public bool IsFavourite { get; set; }
        public bool IsDiscount { get; set; }
        public bool IsClearance { get; set; }
        public bool IsPersonalised { get; set; }
        public ItemRatings Ratings { get; set; }
        public ClearanceItemInfoItemHistory History { get; set; }
        public List<ItemInfoOption> ItemOptions { get; set; } = new List<ItemInfoOption>();
        public List<SearchItem> Colours { get; set; } = new List<SearchItem>();
        // The colours in mirrored order, for swiping in right-to-left languages.
        public List<SearchItem> RtlColours => Colours == null ? null : Enumerable.Reverse(Colours).ToList();
        public List<SearchItem> SetItems { get; set; } = new List<SearchItem>();
        public TransitionImageData ImageViewMetaData { get; set; }

        /// <summary>
        /// "min - max" when the options differ in price, otherwise the price, without a symbol.
        /// </summary>
        public string FullPriceRange(IPriceFormatter priceFormatter)
        {
            if (string.IsNullOrEmpty(MinPrice)
                || (priceFormatter.TryParse(MinPrice, out var min) && priceFormatter.TryParse(Price, out var max) && min == max))
            {
                return Price;
            }

            return MinPrice + " - " + Price;
        }
    }

    /// <summary>
    /// A product's review summary.
    /// </summary>
    public class ItemRatings
    {
        public string AverageOverallRating { get; set; }
        public int TotalReviewCount { get; set; }
    }
}
