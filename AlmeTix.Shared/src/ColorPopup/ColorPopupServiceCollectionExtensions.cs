using Microsoft.Extensions.DependencyInjection;

namespace AlmeTix.Shared.ColorPopup
{
    public static class ColorPopupServiceCollectionExtensions
    {
        /// <summary>
        /// The services the colour popup's view model is constructed with.
        /// </summary>
        public static IServiceCollection AddColorPopupServices(this IServiceCollection services)
        {
            services.AddSingleton<IColorPopupMappingService, ColorPopupMappingService>();
            services.AddSingleton<IColorPopupAccessibilityService, ColorPopupAccessibilityService>();
            return services;
        }
    }
}
