/*
 * Contract for a dependency container: types, instances or factories are registered as singletons
 * or as named multicast entries, then fetched by type or by name. CanResolve and TryResolve let
 * callers check before fetching. Construct builds an object of a given type, optionally with
 * values keyed by string.
 */
using System;
using System.Collections.Generic;

namespace AlmeTix.Shared
{
    public interface IIoCContainer
    {
        void Register<RegisterType>(RegisterType impl) where RegisterType : class;
        void Register(Type type, object instance);
        void RegisterSingleton(Type type, object instance);

        /// <summary>
        /// Singleton only
        /// </summary>
        void RegisterSingleton<RegisterType>() where RegisterType : class;
        void RegisterSingleton<RegisterType>(RegisterType impl) where RegisterType : class;
        void RegisterSingleton<RegisterType, RegisterImplementation>() where RegisterType : class where RegisterImplementation : class, RegisterType;
        void RegisterSingleton<RegisterType, RegisterImplementation>(RegisterImplementation impl) where RegisterType : class where RegisterImplementation : class, RegisterType;
        /// <summary>
        /// The factory receives the container itself, so it can resolve the singleton's own
        /// dependencies.
        /// </summary>
        void RegisterSingleton<RegisterType>(Func<IIoCContainer, RegisterType> factory) where RegisterType : class;
        void RegisterSingletonIfDoesntExist<RegisterType, RegisterImplementation>() where RegisterType : class where RegisterImplementation : class, RegisterType;

        /// <summary>
        /// Multi Cast Instance
        /// </summary>
        void RegisterMultiCastInstance<RegisterType>() where RegisterType : class;
        void RegisterMultiCastInstance<RegisterType>(string name) where RegisterType : class;

        void RegisterMultiCastInstance<RegisterType, RegisterImplementation>() where RegisterType : class where RegisterImplementation : class, RegisterType;
        void RegisterMultiCastInstance<RegisterType, RegisterImplementation>(string name) where RegisterType : class where RegisterImplementation : class, RegisterType;

        object Resolve(Type type);
        ResolveType Resolve<ResolveType>() where ResolveType : class;
        ResolveType Resolve<ResolveType>(string name) where ResolveType : class;

        bool CanResolve(Type type);
        bool CanResolve<T>() where T : class;

        /// <summary>
        /// Reports success as a bool and hands the instance back through the out parameter, so a
        /// caller can probe without a separate CanResolve call.
        /// </summary>
        bool TryResolve<ResolveType>(out ResolveType resolvedType) where ResolveType : class;

        T Construct<T>() where T : class;
        /// <summary>
        /// paramOverloads is optional and defaults to null, so callers may pass only the type.
        /// </summary>
        object Construct(Type type, IDictionary<string, object> paramOverloads = null);
    }
}
