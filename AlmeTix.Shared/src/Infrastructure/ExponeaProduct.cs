using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.Models.ShoppingList;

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

        /// <summary>
        /// A favourite as a wishlist event describes it: its title, department, and the number of
        /// favourites the list then holds.
        /// </summary>
        public ExponeaProduct(ShoppingListItem item, ShoppingListResult favourites)
        {
            ProductDescription = item?.ItemDescription;
            ProductDepartment = item?.Department;
            ProductQuantity = favourites?.ShoppingListItems?.Count ?? 0;
        }

        /// <summary>
        /// A bag line in a cart event: its description and department, and the number of items
        /// the bag then holds.
        /// </summary>
        public ExponeaProduct(MobileShoppingBagItem item, System.Collections.Generic.List<MobileShoppingBagItem> bagItems)
        {
            ProductDescription = item?.Description;
            ProductDepartment = item?.Department;
            ProductQuantity = System.Linq.Enumerable.Sum(bagItems ?? new System.Collections.Generic.List<MobileShoppingBagItem>(), i => i?.Quantity ?? 0);
        }

        /// <summary>
        /// An item added to or saved from the bag, before the bag reports it as a line.
        /// </summary>
        public ExponeaProduct(BagItem item, System.Collections.Generic.List<MobileShoppingBagItem> bagItems)
        {
            ProductDescription = item?.ItemName;
            ProductDepartment = item?.ItemCategory;
            ProductQuantity = System.Linq.Enumerable.Sum(bagItems ?? new System.Collections.Generic.List<MobileShoppingBagItem>(), i => i?.Quantity ?? 0);
        }

        public string ProductDescription { get; set; }
        public string ProductDepartment { get; set; }
        public int ProductQuantity { get; set; }
    }
}
