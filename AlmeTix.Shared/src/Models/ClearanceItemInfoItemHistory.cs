/*
 * Holds an item's price history; the list starts empty rather than null.
 */
using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    public class ClearanceItemInfoItemHistory
    {
        public ClearanceItemInfoItemHistory()
        {
        }

        public List<PriceHistory> PriceHistory { get; set; } = new List<PriceHistory>();
    }
}
