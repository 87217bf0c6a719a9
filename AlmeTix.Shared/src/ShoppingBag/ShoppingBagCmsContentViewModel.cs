using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsControl;
using AlmeTix.Shared.CmsStorefront;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.ShoppingBag
{
    /// <summary>
    /// The bag's full-size CMS promotions (the NextAdsPageId.ShoppingBagOsa page), loaded as soon
    /// as the view model is made; no page configured, nothing shown.
    /// </summary>
    public class ShoppingBagCmsContentViewModel : CmsContentViewModel
    {
        public ShoppingBagCmsContentViewModel(ICmsContentService cmsContentService, ICmsStorefrontViewModelFactory storefrontViewModelFactory,
            IAppValueProvider valueProvider)
            : base(cmsContentService, storefrontViewModelFactory)
        {
            var pageId = valueProvider.NextAdsPageId?.ShoppingBagOsa;
            if (!string.IsNullOrEmpty(pageId))
            {
                SetupCmsContentContext(pageId, CmsContentRequestSource.Component);
            }
        }
    }
}
