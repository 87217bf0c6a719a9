namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A product recommended to the customer, as analytics reports it: its title, image, type,
    /// price, item number, link, place in its list and original (pre-sale) price.
    /// </summary>
    public class RecommendedItem
    {
        public RecommendedItem(string productTitle, string imageUrl, string productType, double price, string itemNumber, string url, int position, double originalPrice = 0)
        {
            ProductTitle = productTitle;
            ImageUrl = imageUrl;
            ProductType = productType;
            Price = price;
            ItemNumber = itemNumber;
            Url = url;
            Position = position;
            OriginalPrice = originalPrice;
        }

        public string ItemNumber { get; set; }
        public string ProductTitle { get; set; }
        public string ProductType { get; set; }
        public double Price { get; set; }
        public string ImageUrl { get; set; }
        public string Url { get; set; }
        public int Position { get; set; }
        public double OriginalPrice { get; set; }
    }
}
