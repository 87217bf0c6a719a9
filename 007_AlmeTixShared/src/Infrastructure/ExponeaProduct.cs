namespace AlmeTix.Shared.Infrastructure
{
    /// <summary>
    /// A product as Exponea tracking events describe it.
    /// </summary>
    public class ExponeaProduct
    {
        public ExponeaProduct()
        {
        }

        /// <summary>
        /// A product viewed on its page: the item shown and the style it belongs to, whose category
        /// is its department.
        /// </summary>
        public ExponeaProduct(AlmeTix.Shared.Models.SearchItem item, AlmeTix.Shared.Models.ProductStyle style)
        {
            ProductDescription = item?.Name;
            ProductDepartment = style?.Category;
        }

        public string ProductDescription { get; set; }
        public string ProductDepartment { get; set; }
        public int ProductQuantity { get; set; }
    }
}
