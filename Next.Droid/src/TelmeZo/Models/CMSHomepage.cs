using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Cms;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Models
{
    /// <summary>
    /// The web (CMS) homepage: InitAsync fetches its HTML for the configured homepage page, or the
    /// variant page when the HomepageVariant feature is on. A page that could not be fetched has
    /// ServiceRequestError set and is not Initialised.
    /// </summary>
    public class CMSHomepage
    {
        public string HomePageHtml { get; set; }
        public bool Initialised { get; private set; }
        public bool ServiceRequestError { get; private set; }

        /// <summary>
        /// Set by the home screen's view model when this page replaced the one shown.
        /// </summary>
        public bool ContentUpdated { get; set; }

        public async Task InitAsync()
        {
            var settings = Ioc.Default.GetRequiredService<IAppSettingsProvider>();
            var pageId = Ioc.Default.GetRequiredService<IFeatureService>().IsFeatureActive("HomepageVariant")
                ? settings.CmsHomepageVariantPageId
                : settings.CMSHomepagePageId;

            try
            {
                var response = await Ioc.Default.GetRequiredService<ICmsService>().GetCmsHtmlContentAsync(pageId);
                if (response?.IsSuccessStatusCode == true)
                {
                    HomePageHtml = await response.Content.ReadAsStringAsync();
                }
            }
            catch (Exception)
            {
            }

            Initialised = !string.IsNullOrEmpty(HomePageHtml);
            ServiceRequestError = !Initialised;
        }

        /// <summary>
        /// True when the newer page loaded and its HTML differs from this one's.
        /// </summary>
        public bool ShouldContentBeUpdated(CMSHomepage updated) =>
            updated?.Initialised == true && updated.HomePageHtml != HomePageHtml;
    }
}
