using AlmeTix.Shared.CmsStorefront;
using AlmeTix.Shared.Controls;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsBanner
{
    /// <summary>
    /// The CMS banner of a list or product page: its page's storefront modules, stacked.
    /// </summary>
    public class CmsBannerView : ContentView
    {
        public CmsBannerView()
        {
            var modules = new CmsStorefrontStackLayout { ItemTemplateSelector = new CmsStorefrontDataTemplateSelector() };
            modules.SetBinding(CmsStorefrontStackLayout.ItemsSourceProperty, nameof(CmsBannerViewModel.CmsStorefrontViewModels));
            Content = new MeasuredFormsContent { Content = modules };
        }
    }
}
