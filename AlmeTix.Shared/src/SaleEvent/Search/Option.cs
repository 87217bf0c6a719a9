/*
 * A purchasable option of a search result item, with its identifiers (option number, GTIN, SKU,
 * size type and code), status, stock balance, prices and price history; the history defaults to an
 * empty list.
 */
using System;
using System.Collections.Generic;

namespace AlmeTix.Shared.SaleEvent.Search
{
    public class Option
    {
        public string? OptionNo { get; set; }
        public string? Title { get; set; }
        public byte Status { get; set; }
        public string? GTIN { get; set; }
        public string? SizeType { get; set; }
        public string? SizeCode { get; set; }
        /// <summary>
        /// SellingPrice is nullable while OriginalPrice is not, so a missing selling price stays
        /// distinct from a price of zero.
        /// </summary>
        public decimal? SellingPrice { get; set; }
        public int Balance { get; set; }
        public string? SKU { get; set; }
        public decimal OriginalPrice { get; set; }
        public IReadOnlyList<PriceHistory> PriceHistories { get; set; } = Array.Empty<PriceHistory>();
    }
}
