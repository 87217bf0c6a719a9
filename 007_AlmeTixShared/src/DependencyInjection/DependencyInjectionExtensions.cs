using System;
using Microsoft.Extensions.DependencyInjection;

namespace AlmeTix.Shared.DependencyInjection
{
    public static class DependencyInjectionExtensions
    {
        /// <summary>
        /// Builds T without it being registered: the given parameters fill the constructor
        /// parameters of their types, the rest come from the service provider.
        /// </summary>
        public static T Construct<T>(this IServiceProvider serviceProvider, params object[] parameters)
        {
            return ActivatorUtilities.CreateInstance<T>(serviceProvider, parameters);
        }

        public static object Construct(this IServiceProvider serviceProvider, Type type, params object[] parameters)
        {
            return ActivatorUtilities.CreateInstance(serviceProvider, type, parameters);
        }
    }
}
