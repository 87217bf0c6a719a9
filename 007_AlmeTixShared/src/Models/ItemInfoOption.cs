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
        public string Price { get; set; }
        public string OriginalPrice { get; set; }
        public string FormattedPrice { get; set; }
        public Stock Stock { get; set; }
        public bool IsFavourite { get; set; }
        public MarkdownType MarkdownType { get; set; }
    }
}
