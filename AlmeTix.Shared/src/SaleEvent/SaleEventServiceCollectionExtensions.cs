using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.SaleEvent.Admin;
using AlmeTix.Shared.SaleEvent.Banners;
using AlmeTix.Shared.SaleEvent.Navigation;
using AlmeTix.Shared.SaleEvent.Order;
using AlmeTix.Shared.SaleEvent.Search;
using AlmeTix.Shared.SaleEvent.WishList;

namespace AlmeTix.Shared.SaleEvent
{
    public static class SaleEventServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the sale-event services of this library: the event's state (admin), navigation, banners and search (each
        /// with its mapping to the shared models), the sale-event bag and the wish list.
        /// </summary>
        public static IServiceCollection AddSaleEventServices(this IServiceCollection services)
        {
            services.AddSingleton<IAdminService, AdminService>();
            services.AddSingleton<INavigationService, NavigationService>();
            services.AddTransient<INavigationMappingService, NavigationMappingService>();
            services.AddSingleton<IBannerService, BannerService>();
            services.AddSingleton<ISearchService, SearchService>();
            services.AddTransient<ISearchMappingService, SearchMappingService>();
            services.AddSingleton<ISaleEventOrderService, SaleEventOrderService>();
            services.AddSingleton<IWishListService, WishListService>();
            return services;
        }
    }
}
