using System;
using Microsoft.Extensions.DependencyInjection;

namespace AlmeTix.Shared.DependencyInjection
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers one singleton of TImplementation and hands that same instance out for every
        /// service type given, e.g. a service under both its reading and its setup interface.
        /// </summary>
        public static IServiceCollection AddSingleton<TImplementation>(this IServiceCollection services, params Type[] serviceTypes)
            where TImplementation : class
        {
            // Named in full: inside this namespace the short call would pick this method again.
            ServiceCollectionServiceExtensions.AddSingleton<TImplementation>(services);
            foreach (var serviceType in serviceTypes)
            {
                // The implementation's own type is already registered above.
                if (serviceType != typeof(TImplementation))
                {
                    ServiceCollectionServiceExtensions.AddSingleton(services, serviceType, provider => provider.GetRequiredService<TImplementation>());
                }
            }

            return services;
        }
    }
}
