/*
 * Adds a bindable ProductList property to product list item views, keeping the list view model in
 * the Xamarin.Forms property system so bindings and styles can set it.
 */
using AlmeTix.Shared.ViewModels.ProductList;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pages.ProductList
{
    public abstract class BaseProductListItemView : ProductListPageGrid, IProductListItemView
    {
        public IProductListViewModel ProductList
        {
            get => (IProductListViewModel)GetValue(ProductListProperty);
            set => SetValue(ProductListProperty, value);
        }

        /// <summary>
        /// Created with the library defaults, so the value starts as null and binds one-way.
        /// </summary>
        public static readonly BindableProperty ProductListProperty =
            BindableProperty.Create(nameof(ProductList), typeof(IProductListViewModel), typeof(BaseProductListItemView));
    }
}
