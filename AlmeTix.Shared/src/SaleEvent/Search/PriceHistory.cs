/*
 * One price point in an option's history; its date may be null.
 */
using System;

namespace AlmeTix.Shared.SaleEvent.Search
{
    public class PriceHistory
    {
        public DateTime? Date { get; set; }
        public decimal Price { get; set; }
    }
}
