namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A product recommended to the customer, as analytics reports it.
    /// </summary>
    public class RecommendedItem
    {
        public RecommendedItem(string productTitle, string productImage, string productType, double price,
            string itemNumber, string url, int index, double salePrice = 0)
        {
            ProductTitle = productTitle;
            ProductImage = productImage;
            ProductType = productType;
            Price = price;
            ItemNumber = itemNumber;
            Url = url;
            Index = index;
            SalePrice = salePrice;
        }

        public string ItemNumber { get; set; }
        public string ProductTitle { get; set; }
        public string ProductType { get; set; }
        public double Price { get; set; }
        public string ProductImage { get; }
        public string Url { get; }
        public int Index { get; }
        public double SalePrice { get; }
    }
}
