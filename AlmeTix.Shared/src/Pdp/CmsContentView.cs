using AlmeTix.Shared.CmsStorefront;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The product page's CMS banner, at the top or the bottom: its storefront modules, stacked.
    /// </summary>
    public class CmsContentView : ContentView
    {
        public CmsContentView()
        {
            var modules = new CmsStorefrontStackLayout { ItemTemplateSelector = new CmsStorefrontDataTemplateSelector() };
            modules.SetBinding(CmsStorefrontStackLayout.ItemsSourceProperty, nameof(CmsContentComponentViewModel.CmsStorefrontViewModels));
            Content = modules;
        }
    }
}
