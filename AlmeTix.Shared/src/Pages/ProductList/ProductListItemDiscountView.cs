/*
 * Code-behind for a XAML-defined list item view, inheriting its shared behavior from
 * BaseProductListItemView.
 */
using AlmeTix.Shared.Effects;
using AlmeTix.Shared.Forms.MarkupExtensions;
using AlmeTix.Shared.ViewModels.ProductList;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.Pages.ProductList
{
    public partial class ProductListItemDiscountView : BaseProductListItemView
    {
        public ProductListItemDiscountView()
        {
            // Builds the XAML-declared elements; named controls are null until this returns.
            InitializeComponent();
        }
    }

}
