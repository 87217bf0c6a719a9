/*
 * Plain data for one colour option of a product list item.
 */
namespace AlmeTix.Shared.ViewModels.ProductList
{
    public class ProductListItemColor
    {
        public string ItemNumber { get; set; }
        public string Name { get; set; }
        public string ImageUrl { get; set; }
    }
}
