/*
 * Code-behind for a XAML-defined product list item view on a shared base view.
 */
using AlmeTix.Shared.ViewModels.ProductList;

using Xamarin.Forms;

namespace AlmeTix.Shared.Pages.ProductList
{
    public partial class ProductListItemSuitView : BaseProductListItemView
    {
        public ProductListItemSuitView()
        {
            // Loads the XAML layout; without this call the view has no content.
            InitializeComponent();
        }
    }
}
