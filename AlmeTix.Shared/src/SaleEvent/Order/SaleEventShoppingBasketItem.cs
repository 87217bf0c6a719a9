/*
 * One basket line with its item, size, option, price, quantity and stock details, plus nested
 * options of the same type. The bag view model builds its display items and totals from these
 * fields.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.SaleEvent.Order
{
    public class SaleEventShoppingBasketItem
    {
        public string ItemNumber { get; set; }

        public string PublicationCode { get; set; }

        public string SizeCode { get; set; }

        public string OptionNumber { get; set; }

        public string ItemDescription { get; set; }

        public string OptionDescription { get; set; }

        public decimal Price { get; set; }

        public int ItemId { get; set; }

        public int Quantity { get; set; }

        public string StockMessage { get; set; }

        public StockStatus StockStatus { get; set; }

        public string FriendlyStockMessage { get; set; }

        public bool Removed { get; set; }

        /// <summary>
        /// Computed on every read, for example a Price of 12.50 and a Quantity of 3 give 37.50.
        /// </summary>
        public decimal TotalPrice 
        {
            get
            {
                return this.Price * this.Quantity;
            }
        }

        /// <summary>
        /// The choosable options reuse this type. The bag view model reads their OptionNumber,
        /// SizeCode and OptionDescription.
        /// </summary>
        public List<SaleEventShoppingBasketItem> ItemOptions { get; set; }

        public List<int> QuantityList { get; set; }

        public string ImageURL { get; set; }

        public string MainframeSessionId { get; set; }

        public string SaleSessionId { get; set; }
    }
}
