using TelmeZo.ViewModels;

namespace Next.Droid.Fragments.ProductPage
{
    /// <summary>
    /// Base of the product page's fragments (page, pictures, reviews): they share the product
    /// page view model, and a fragment that names no layout shows the product page one.
    /// </summary>
    public abstract class ProductPageBaseFragment : BaseViewModelFragment<ProductPageViewModel>
    {
        protected override int LayoutResource => Resource.Layout.ProductsPageFragment;
    }
}
