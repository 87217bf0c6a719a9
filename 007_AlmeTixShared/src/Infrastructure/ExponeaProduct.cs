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
        /// A favourite as a wishlist event describes it: its title, department, and the number of
        /// favourites the list then holds.
        /// </summary>
        public ExponeaProduct(ShoppingListItem item, ShoppingListResult favourites)
        {
            ProductDescription = item?.ItemDescription;
            ProductDepartment = item?.Department;
            ProductQuantity = favourites?.ShoppingListItems?.Count ?? 0;
        }

        public string ProductDescription { get; set; }
        public string ProductDepartment { get; set; }
        public int ProductQuantity { get; set; }
    }
}
