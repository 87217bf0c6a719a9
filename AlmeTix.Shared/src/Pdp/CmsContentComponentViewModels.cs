using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsControl;
using AlmeTix.Shared.CmsStorefront;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The product page's CMS banner (the product's CMS fragment, BannerFragmentId: "pdp_" and the
    /// item number; or the page the debug settings' PdpPageId names), shown when the
    /// PdpCmsContentBanner feature is on: at the top of the page, or at the bottom when
    /// PdpCmsContentBannerBottomPosition is on too. Each position has its own component.
    /// </summary>
    public abstract class CmsContentComponentViewModel : BasePdpComponentViewModel
    {
        private readonly ICmsContentService _cmsContentService;
        private readonly ICmsStorefrontViewModelFactory _storefrontViewModelFactory;
        private readonly IAppSettingsProvider _appSettingsProvider;
        private readonly bool _isShownHere;
        private IReadOnlyList<ICmsStorefrontViewModel> _cmsStorefrontViewModels = Array.Empty<ICmsStorefrontViewModel>();

        protected CmsContentComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, ICmsContentService cmsContentService,
            ICmsStorefrontViewModelFactory storefrontViewModelFactory, IAppSettingsProvider appSettingsProvider, IFeatureService featureService,
            bool isBottomPosition)
            : base(context, loggingProvider)
        {
            _cmsContentService = cmsContentService;
            _storefrontViewModelFactory = storefrontViewModelFactory;
            _appSettingsProvider = appSettingsProvider;
            _isShownHere = featureService.IsFeatureActive(FeatureConstants.PdpCmsContentBanner)
                           && featureService.IsFeatureActive(FeatureConstants.PdpCmsContentBannerBottomPosition) == isBottomPosition;
        }

        public IReadOnlyList<ICmsStorefrontViewModel> CmsStorefrontViewModels
        {
            get => _cmsStorefrontViewModels;
            private set
            {
                SetProperty(ref _cmsStorefrontViewModels, value);
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        public override bool IsVisible => CmsStorefrontViewModels.Count > 0;

        public override async Task InitAsync()
        {
            if (!_isShownHere)
            {
                return;
            }

            var pageId = string.IsNullOrEmpty(_appSettingsProvider.PdpPageId) ? Context.BannerFragmentId : _appSettingsProvider.PdpPageId;

            var modules = await _cmsContentService.GetCmsContentContext(pageId, CmsContentRequestSource.Component).GetModulesAsync();
            CmsStorefrontViewModels = modules
                .Select(module => _storefrontViewModelFactory.CreateViewModel(module))
                .Where(viewModel => viewModel != null)
                .ToList();
        }
    }

    public class TopCmsContentViewModel : CmsContentComponentViewModel
    {
        public TopCmsContentViewModel(IPdpContext context, ILoggingProvider loggingProvider, ICmsContentService cmsContentService,
            ICmsStorefrontViewModelFactory storefrontViewModelFactory, IAppSettingsProvider appSettingsProvider, IFeatureService featureService)
            : base(context, loggingProvider, cmsContentService, storefrontViewModelFactory, appSettingsProvider, featureService, false)
        {
        }
    }

    public class BottomCmsContentViewModel : CmsContentComponentViewModel
    {
        public BottomCmsContentViewModel(IPdpContext context, ILoggingProvider loggingProvider, ICmsContentService cmsContentService,
            ICmsStorefrontViewModelFactory storefrontViewModelFactory, IAppSettingsProvider appSettingsProvider, IFeatureService featureService)
            : base(context, loggingProvider, cmsContentService, storefrontViewModelFactory, appSettingsProvider, featureService, true)
        {
        }
    }
}
