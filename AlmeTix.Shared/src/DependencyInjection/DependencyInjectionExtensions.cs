using System;
using System.Linq;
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
            return (T)serviceProvider.Construct(typeof(T), parameters);
        }

        public static object Construct(this IServiceProvider serviceProvider, Type type, params object[] parameters)
        {
            // A null has no type to be matched by: the given parameters then fill, in order, the
            // first parameters of the constructor they fit.
            if (parameters.Any(p => p == null))
            {
                var types = type.GetConstructors().Select(c => c.GetParameters().Take(parameters.Length).Select(p => p.ParameterType).ToArray())
                    .First(t => t.Length == parameters.Length && t.Zip(parameters, (pt, p) => p == null ? !pt.IsValueType || Nullable.GetUnderlyingType(pt) != null : pt.IsInstanceOfType(p)).All(fits => fits));
                return ActivatorUtilities.CreateFactory(type, types)(serviceProvider, parameters);
            }

            return ActivatorUtilities.CreateInstance(serviceProvider, type, parameters);
        }
    }
}
