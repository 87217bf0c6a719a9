/*
 * Plain data for one piece of an item set.
 */
namespace AlmeTix.Shared.ViewModels.ProductList
{
    public class ProductListItemSetItem
    {
        public string ItemNumber { get; set; }
        public string Title { get; set; }
        public string Price { get; set; }
    }
}
