/*
 * Wraps TinyIoC's process-wide container behind the IIoCContainer interface, so every
 * registration, resolution and construction call goes to TinyIoCContainer.Current, whichever
 * wrapper instance receives it. The static Current property creates a wrapper on first read and
 * can be replaced by assignment, which lets code swap in another IIoCContainer implementation.
 * Registrations must happen before the matching Resolve calls, because lookups read the same
 * shared library container. The generic Resolve overloads turn library resolution failures into
 * IocResolutionException<T>. Both Construct overloads wrap any failure in
 * InvalidOperationException and keep the original as the inner exception.
 */
using System;
using System.Collections.Generic;

using TinyIoC;

namespace AlmeTix.Shared
{
    public class IoCContainer : IIoCContainer
    {
        /// <summary>
        /// Backing field for Current. It stays null until the first read or an explicit assignment.
        /// </summary>
        private static IIoCContainer current;
        public static IIoCContainer Current
        {
            set { current = value; }
            get
            {
                // Assigning null does not stick: the next read builds a fresh IoCContainer.
                if (current == null)
                {
                    current = new IoCContainer();
                }

                return current;
            }
        }

        /// <summary>
        /// Interface members are implemented explicitly, so they can be reached only through an
        /// IIoCContainer reference such as Current, not through a variable typed IoCContainer.
        /// </summary>
        void IIoCContainer.Register<RegisterType>(RegisterType impl)
        {
            TinyIoCContainer.Current.Register(impl);
        }

        void IIoCContainer.Register(Type type, object instance)
        {
            TinyIoCContainer.Current.Register(type, instance);
        }

        void IIoCContainer.RegisterSingleton(Type type, object instance)
        {
            TinyIoCContainer.Current.Register(type, instance).AsSingleton();
        }

        void IIoCContainer.RegisterSingleton<RegisterType>()
        {
            TinyIoCContainer.Current.Register<RegisterType>().AsSingleton();
        }

        void IIoCContainer.RegisterSingleton<RegisterType>(RegisterType impl)
        {
            TinyIoCContainer.Current.Register(impl).AsSingleton();
        }

        void IIoCContainer.RegisterSingleton<RegisterType>(Func<IIoCContainer, RegisterType> factory)
        {
            // The factory receives the static Current wrapper, not the library container, and the
            // library's own arguments are discarded. A factory that resolves dependencies
            // therefore goes back through this wrapper.
            TinyIoCContainer.Current.Register<RegisterType>((_, __) => factory(Current));
        }

        void IIoCContainer.RegisterSingleton<RegisterType, RegisterImplementation>()
        {
            TinyIoCContainer.Current.Register<RegisterType, RegisterImplementation>().AsSingleton();
        }

        void IIoCContainer.RegisterSingleton<RegisterType, RegisterImplementation>(RegisterImplementation impl)
        {
            TinyIoCContainer.Current.Register<RegisterType, RegisterImplementation>(impl);
        }

        void IIoCContainer.RegisterSingletonIfDoesntExist<RegisterType, RegisterImplementation>()
        {
            // The CanResolve check makes repeat calls harmless: an earlier registration for the
            // service type keeps its mapping, and calling this twice registers only once.
            if (!TinyIoCContainer.Current.CanResolve<RegisterType>())
            {
                TinyIoCContainer.Current.Register<RegisterType, RegisterImplementation>().AsSingleton();
            }
        }

        void IIoCContainer.RegisterMultiCastInstance<RegisterType>()
        {
            // AsMultiInstance makes the library build a new object on each resolve.
            TinyIoCContainer.Current.Register<RegisterType>().AsMultiInstance();
        }

        void IIoCContainer.RegisterMultiCastInstance<RegisterType>(string name)
        {
            // The name keys the registration, so several can coexist for one type; resolve them
            // with Resolve<T>(name).
            TinyIoCContainer.Current.Register<RegisterType>(name).AsMultiInstance();
        }

        void IIoCContainer.RegisterMultiCastInstance<RegisterType, RegisterImplementation>()
        {
            TinyIoCContainer.Current.Register<RegisterType, RegisterImplementation>().AsMultiInstance();
        }

        void IIoCContainer.RegisterMultiCastInstance<RegisterType, RegisterImplementation>(string name)
        {
            TinyIoCContainer.Current.Register<RegisterType, RegisterImplementation>(name).AsMultiInstance();
        }

        /// <summary>
        /// Unlike the generic overloads, this one lets library exceptions propagate unchanged.
        /// </summary>
        object IIoCContainer.Resolve(Type type)
        {
            return TinyIoCContainer.Current.Resolve(type);
        }

        ResolveType IIoCContainer.Resolve<ResolveType>(string name)
        {
            try
            {
                return TinyIoCContainer.Current.Resolve<ResolveType>(name);
            }
            catch (TinyIoCResolutionException)
            {
                // The library exception is replaced by IocResolutionException<T>, whose message
                // names only the requested type.
                throw new IocResolutionException<ResolveType>();
            }
        }

        ResolveType IIoCContainer.Resolve<ResolveType>()
        {
            try
            {
                return TinyIoCContainer.Current.Resolve<ResolveType>();
            }
            catch (TinyIoCResolutionException)
            {
                throw new IocResolutionException<ResolveType>();
            }
        }

        bool IIoCContainer.CanResolve(Type type)
        {
            return TinyIoCContainer.Current.CanResolve(type);
        }

        bool IIoCContainer.CanResolve<T>()
        {
            return TinyIoCContainer.Current.CanResolve<T>();
        }

        /// <summary>
        /// Returns false instead of throwing when resolution fails.
        /// </summary>
        bool IIoCContainer.TryResolve<ResolveType>(out ResolveType resolvedType)
        {
            return TinyIoCContainer.Current.TryResolve(out resolvedType);
        }

        T IIoCContainer.Construct<T>()
        {
            try
            {
                // Passing typeof(T) as both the requested and the implementation type asks the
                // library to build T itself with default resolve options.
                return (T)TinyIoCContainer.Current.ConstructType(typeof(T), typeof(T), TinyIoC.ResolveOptions.Default);
            }
            catch (Exception ex)
            {
                // Any failure, not only a resolution error, becomes an InvalidOperationException
                // naming T, with the cause kept as the inner exception.
                throw new InvalidOperationException($"Unable to construct object of type '{typeof(T).Name}'.", ex);
            }
        }

        object IIoCContainer.Construct(Type type, IDictionary<string, object> paramOverloads)
        {
            // A null map is replaced with an empty one, so construction goes ahead with no
            // overrides.
            paramOverloads = paramOverloads ?? new Dictionary<string, object>();

            try
            {
                // Dictionary keys are matched to constructor parameter names, and their values are
                // used for those arguments.
                var overloads = new NamedParameterOverloads(paramOverloads);
                return TinyIoCContainer.Current.ConstructType(type, type, overloads, TinyIoC.ResolveOptions.Default);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException($"Unable to construct object of type '{type.Name}'.", ex);
            }
        }
    }

    /// <summary>
    /// Exception triggered when a type that is expected to have been previously registered cannot be resolved
    /// </summary>
    public sealed class IocResolutionException<T> : Exception
    {
        /// <summary>
        /// The message is built from typeof(T), so it ends with the full name of the type that
        /// failed to resolve.
        /// </summary>
        public IocResolutionException() :
            base(string.Format("IOC resolution failed. Failed to resolve type {0}", typeof(T)))
        {
        }
    }
}
