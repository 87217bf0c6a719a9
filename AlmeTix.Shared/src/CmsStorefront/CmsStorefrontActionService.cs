using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.CmsStorefront.Analytics;

namespace AlmeTix.Shared.CmsStorefront
{
    /// <summary>
    /// A tapped storefront item is reported, then its link is handed to the web action service
    /// with the request source of the module's page. Items with no link only report the tap.
    /// </summary>
    public class CmsStorefrontActionService : ICmsStorefrontActionService
    {
        private readonly ICmsWebActionService _webActionService;
        private readonly ICmsStorefrontAnalytics _analytics;

        public CmsStorefrontActionService(ICmsWebActionService webActionService, ICmsStorefrontAnalytics analytics)
        {
            _webActionService = webActionService;
            _analytics = analytics;
        }

        public void ItemTapped(ICmsModule module, CmsModuleItem item)
        {
            if (item == null)
            {
                return;
            }

            _analytics.SendItemClickEvent(module, item);

            if (!string.IsNullOrEmpty(item.Link) && module?.Context != null)
            {
                _webActionService.HandleUrl(item.Link, module.Context.RequestSource);
            }
        }
    }
}
