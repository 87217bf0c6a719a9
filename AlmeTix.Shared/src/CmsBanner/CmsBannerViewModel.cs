using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.CmsStorefront;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.CmsBanner
{
    /// <summary>
    /// Binding context of the CMS banner a page shows; CmsPageId names the CMS page it shows. Each
    /// new page id loads that page's banner through the app's ICmsBannerService (the view model is
    /// created by the page, not the container).
    /// </summary>
    public class CmsBannerViewModel : BaseViewModel
    {
        private string _cmsPageId;
        private IReadOnlyList<ICmsStorefrontViewModel> _cmsStorefrontViewModels = Array.Empty<ICmsStorefrontViewModel>();

        public string CmsPageId
        {
            get => _cmsPageId;
            set
            {
                if (SetProperty(ref _cmsPageId, value))
                {
                    LoadBannerAsync(value).FireAndForget();
                }
            }
        }

        public IReadOnlyList<ICmsStorefrontViewModel> CmsStorefrontViewModels
        {
            get => _cmsStorefrontViewModels;
            private set => SetProperty(ref _cmsStorefrontViewModels, value);
        }

        private async Task LoadBannerAsync(string cmsPageId)
        {
            var banner = await Ioc.Default.GetRequiredService<ICmsBannerService>().GetBannerAsync(cmsPageId);
            if (cmsPageId == CmsPageId)
            {
                CmsStorefrontViewModels = banner;
            }
        }
    }
}
