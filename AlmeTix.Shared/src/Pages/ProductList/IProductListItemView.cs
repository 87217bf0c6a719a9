/*
 * Lets a product list item view receive grid layout properties and its list view model.
 */
using AlmeTix.Shared.ViewModels.ProductList;

namespace AlmeTix.Shared.Pages.ProductList
{
    public interface IProductListItemView
    {
        IProductListPageGridProperties LayoutProperties { get; set; }
        IProductListViewModel ProductList { get; set; }
    }
}
