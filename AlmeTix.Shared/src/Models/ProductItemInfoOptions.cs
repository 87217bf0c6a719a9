using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// What the size selector needs of a product shown outside its product page (PLP, wish list):
    /// its sizes, the chosen one and the item number they belong to.
    /// </summary>
    public class ProductItemInfoOptions
    {
        public bool IsSaleEventItem { get; set; }

        public IReadOnlyList<ItemInfoOption> Options { get; set; }

        public ItemInfoOption ActiveOption { get; set; }

        public string RawItemNumber { get; set; }

        public bool? IsPremiumBrand { get; set; }
    }
}
