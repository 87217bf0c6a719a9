using Microsoft.Extensions.DependencyInjection;

namespace AlmeTix.Shared.CollectInStore
{
    public static class CollectInStoreServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the store stock search: its view model, the stock enquiry and the rows'
        /// accessibility labels.
        /// </summary>
        public static IServiceCollection AddCollectInStoreServices(this IServiceCollection services)
        {
            services.AddTransient<CollectInStoreViewModel>();
            services.AddSingleton<ICollectInStoreEnquiryService, CollectInStoreEnquiryService>();
            services.AddSingleton<ICollectInStoreAccessibilityService, CollectInStoreAccessibilityService>();
            return services;
        }
    }
}
