using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A clearance product as the product page shows it: built from its search result, with the
    /// sale image and the price history.
    /// </summary>
    public class ClearanceItemInfoItem
    {
        public string ItemNumber { get; set; }
        public string Name { get; set; }
        public string Brand { get; set; }
        public string Url { get; set; }
        public string ApiUrl { get; set; }
        public string Composition { get; set; }
        public string FurtherReductions { get; set; }
        public ShotMedia Media { get; set; }
        public ClearanceItemInfoItemHistory History { get; set; }
        public List<ItemInfoOption> ItemOptions { get; set; }
    }
}
