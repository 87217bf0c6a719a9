/*
 * Defines a view derived from BaseProductListItemView whose constructor only loads its compiled
 * XAML markup.
 */
namespace AlmeTix.Shared.Pages.ProductList
{
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductListItemDefaultView : BaseProductListItemView
    {
        public ProductListItemDefaultView()
        {
            // Builds the XAML-declared element tree; without it the view stays empty.
            InitializeComponent();
        }
    }
}
