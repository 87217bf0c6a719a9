/*
 * Declares a product list item view that derives from BaseProductListItemView and whose XAML
 * layout is compiled at build time and loaded when it is constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AlmeTix.Shared.Forms.MarkupExtensions;
using AlmeTix.Shared.Effects;
using AlmeTix.Shared.Controls;

namespace AlmeTix.Shared.Pages.ProductList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductListItemSpecialEventView : BaseProductListItemView
    {
        public ProductListItemSpecialEventView()
        {
            // Builds the elements declared in the paired XAML, so any named elements stay null
            // until this call has run.
            InitializeComponent();
        }
    }
}
