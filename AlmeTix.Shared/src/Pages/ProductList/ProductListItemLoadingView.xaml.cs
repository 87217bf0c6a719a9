/*
 * A product-list item view whose layout is defined in XAML and compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.Pages.ProductList
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductListItemLoadingView : BaseProductListItemView
    {
        public ProductListItemLoadingView()
        {
            // Builds the XAML-declared elements; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
