using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsContent.Filter;
using AlmeTix.Shared.CmsContent.Service;

namespace AlmeTix.Shared.CmsContent
{
    public static class CmsContentServiceCollectionExtensions
    {
        /// <summary>
        /// The CMS content pipeline: the service reading pages, the filter turning their items into
        /// modules and the factory of the contexts that load them.
        /// </summary>
        public static IServiceCollection AddCmsContentServices(this IServiceCollection services)
        {
            services.AddSingleton<ICmsContentService, CmsContentService>();
            services.AddSingleton<ICmsModuleFilter, CmsModuleFilter>();
            services.AddSingleton<ICmsContentContextFactory, CmsContentContextFactory>();
            return services;
        }
    }
}
