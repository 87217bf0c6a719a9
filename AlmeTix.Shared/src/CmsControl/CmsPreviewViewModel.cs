using System;
using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.CmsControl
{
    /// <summary>
    /// Debug preview of the CMS page whose id is set under "CMS Homepage" in the debug tools.
    /// </summary>
    public class CmsPreviewViewModel : BaseViewModel, IHasTitle
    {
        public CmsPreviewViewModel(IAppSettingsProvider appSettingsProvider, IServiceProvider serviceProvider)
        {
            Content = serviceProvider.Construct<CmsContentViewModel>();
            Content.SetupCmsContentContext(appSettingsProvider.CMSHomepagePageId, CmsContentRequestSource.Component);
        }

        public string Title => "CMS Preview";

        public CmsContentViewModel Content { get; }
    }
}
