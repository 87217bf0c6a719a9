using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// One size option of a product: its option number, price and stock.
    /// </summary>
    public class ItemInfoOption
    {
        public string Name { get; set; }
        public string OptionNumber { get; set; }
        /// <summary>
        /// The option's size code in the sale-event services, which the sale-event bag stores as
        /// its option number.
        /// </summary>
        public string SaleEventOptionSizeCode { get; set; }
        public string Price { get; set; }
        public string OriginalPrice { get; set; }
        public string FormattedPrice { get; set; }
        public Stock Stock { get; set; }
        public bool IsFavourite { get; set; }
        public MarkdownType MarkdownType { get; set; }
    }
}
