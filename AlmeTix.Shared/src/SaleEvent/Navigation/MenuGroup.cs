using System;
using System.Collections.Generic;

namespace AlmeTix.Shared.SaleEvent.Navigation
{
    /// <summary>
    /// Represents the sale subcategorys e.g. Curtains, Mens > Shoes.
    /// </summary>
    public class MenuGroup
    {
        public string MenuGroupId { get; set; }
        public string Title { get; set; }
        public string IconPath { get; set; }
        public string MenuId { get; set; }
        /// <summary>
        /// Starts as an empty array, so mapping code can enumerate products without a null check.
        /// </summary>
        public IReadOnlyList<Product> Products { get; set; } = Array.Empty<Product>();
    }
}
