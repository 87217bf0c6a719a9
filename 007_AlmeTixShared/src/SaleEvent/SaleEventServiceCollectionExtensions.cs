using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.SaleEvent.Banners;
using AlmeTix.Shared.SaleEvent.Navigation;
using AlmeTix.Shared.SaleEvent.Search;

namespace AlmeTix.Shared.SaleEvent
{
    public static class SaleEventServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the sale-event services of this library: navigation, banners and search, each
        /// with its mapping to the shared models.
        /// </summary>
        public static IServiceCollection AddSaleEventServices(this IServiceCollection services)
        {
            services.AddSingleton<INavigationService, NavigationService>();
            services.AddTransient<INavigationMappingService, NavigationMappingService>();
            services.AddSingleton<IBannerService, BannerService>();
            services.AddSingleton<ISearchService, SearchService>();
            services.AddTransient<ISearchMappingService, SearchMappingService>();
            return services;
        }
    }
}
