using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.CmsStorefront.Analytics;
using AlmeTix.Shared.CmsStorefront.BabyCircularStack;
using AlmeTix.Shared.CmsStorefront.BannerAccordion;
using AlmeTix.Shared.CmsStorefront.MultiTeaser;
using AlmeTix.Shared.CmsStorefront.SocialBar;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Shared.CmsStorefront
{
    public static class CmsStorefrontServiceCollectionExtensions
    {
        /// <summary>
        /// The storefront's module view model factory, item tap handling and analytics.
        /// </summary>
        public static IServiceCollection AddCmsStorefrontServices(this IServiceCollection services)
        {
            services.AddSingleton<ICmsStorefrontAnalytics, CmsStorefrontAnalytics>();
            services.AddSingleton<ICmsStorefrontActionService, CmsStorefrontActionService>();
            services.AddSingleton<ICmsStorefrontViewModelFactory, CmsStorefrontViewModelFactory>();
            return services;
        }

        /// <summary>
        /// The Forms view of each module view model the factory builds (the keep me in the loop
        /// banner's view is registered with the other banners).
        /// </summary>
        public static void RegisterCmsStorefrontViewModels(this IViewProvider viewProvider)
        {
            viewProvider.Register(typeof(MultiTeaserViewModel), typeof(MultiTeaserView));
            viewProvider.Register(typeof(BabyCircularStackViewModel), typeof(BabyCircularStackView));
            viewProvider.Register(typeof(BannerAccordionViewModel), typeof(BannerAccordionView));
            viewProvider.Register(typeof(SocialBarModuleViewModel), typeof(SocialBarModuleView));
        }
    }
}
