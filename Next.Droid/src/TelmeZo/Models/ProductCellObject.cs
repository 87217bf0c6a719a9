namespace TelmeZo.Models
{
    /// <summary>
    /// The kinds of row on the product page.
    /// </summary>
    public enum ProductCellType
    {
        Product,
        SaleClearanceProduct,
        StyleWith
    }

    /// <summary>
    /// One row of the product page: its kind, and for product rows the item shown, the item it
    /// was reached from and its image.
    /// </summary>
    public class ProductCellObject
    {
        public ProductCellType Type { get; set; }
        public string ItemNumber { get; set; }
        public string SearchTarget { get; set; }
        public string ImageUrl { get; set; }
    }
}
