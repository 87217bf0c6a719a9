using System.Collections.Generic;
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.CmsStorefront.Analytics
{
    /// <summary>
    /// Sends the storefront's page view and item clicks to Firebase under "storefront", with the
    /// page id of the modules' content.
    /// </summary>
    public class CmsStorefrontAnalytics : ICmsStorefrontAnalytics
    {
        private const string EventCategory = "storefront";
        private readonly IAnalyticsService _analyticsService;

        public CmsStorefrontAnalytics(IAnalyticsService analyticsService)
        {
            _analyticsService = analyticsService;
        }

        public void SendPageLoadedEvent(IReadOnlyList<ICmsModule> modules)
        {
            if (modules == null || modules.Count == 0)
            {
                return;
            }

            _analyticsService.SendEventToFirebase(EventCategory, "page_loaded", modules[0].Context?.Source?.PageId);
        }

        public void SendItemClickEvent(ICmsModule module, CmsModuleItem item)
        {
            var attributes = new Dictionary<object, object>
            {
                { "page_id", module?.Context?.Source?.PageId },
                { "content_id", item.ContentId },
                { "destination_url", item.Link },
            };
            _analyticsService.SendEventToFirebase(EventCategory, attributes);
        }
    }
}
