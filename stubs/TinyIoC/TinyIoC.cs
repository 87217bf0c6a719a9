// Stands in for the TinyIoC container (TinyIoC.TinyIoCContainer): registrations by type and name
// (instances, factories, type mappings as singleton or multi-instance) and resolution by constructor
// injection, picking the greediest constructor whose parameters all resolve; unregistered concrete
// classes are built on demand, as TinyIoC does by default.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TinyIoC
{
    public class TinyIoCResolutionException : Exception
    {
        public TinyIoCResolutionException(Type type)
            : base($"Unable to resolve type: {type.FullName}") { }

        public TinyIoCResolutionException(Type type, Exception innerException)
            : base($"Unable to resolve type: {type.FullName}", innerException) { }
    }

    public sealed class NamedParameterOverloads : Dictionary<string, object>
    {
        public static NamedParameterOverloads Default => new NamedParameterOverloads();

        public NamedParameterOverloads() { }

        public NamedParameterOverloads(IDictionary<string, object> data) : base(data) { }
    }

    public sealed class ResolveOptions
    {
        public static ResolveOptions Default { get; } = new ResolveOptions();
    }

    public sealed class TinyIoCContainer
    {
        private abstract class Factory
        {
            public abstract object Get(TinyIoCContainer container, Type requestedType, NamedParameterOverloads parameters, ResolveOptions options);
            public virtual Factory SingletonVariant => this;
            public virtual Factory MultiInstanceVariant => this;
            public virtual bool CanBuild(TinyIoCContainer container, NamedParameterOverloads parameters) => true;
        }

        private sealed class MultiInstanceFactory : Factory
        {
            private readonly Type _implementation;
            public MultiInstanceFactory(Type implementation) { _implementation = implementation; }
            public override object Get(TinyIoCContainer c, Type requestedType, NamedParameterOverloads p, ResolveOptions o)
                => c.ConstructType(requestedType, _implementation, p, o);
            public override Factory SingletonVariant => new SingletonFactory(_implementation);
            public override bool CanBuild(TinyIoCContainer c, NamedParameterOverloads p) => c.CanConstruct(_implementation, p);
        }

        private sealed class SingletonFactory : Factory
        {
            private readonly Type _implementation;
            private readonly object _padlock = new object();
            private object _instance;
            public SingletonFactory(Type implementation) { _implementation = implementation; }
            public override object Get(TinyIoCContainer c, Type requestedType, NamedParameterOverloads p, ResolveOptions o)
            {
                lock (_padlock)
                {
                    return _instance ??= c.ConstructType(requestedType, _implementation, NamedParameterOverloads.Default, o);
                }
            }
            public override Factory MultiInstanceVariant => new MultiInstanceFactory(_implementation);
            public override bool CanBuild(TinyIoCContainer c, NamedParameterOverloads p) => _instance != null || c.CanConstruct(_implementation, p);
        }

        private sealed class InstanceFactory : Factory
        {
            private readonly object _instance;
            public InstanceFactory(object instance) { _instance = instance; }
            public override object Get(TinyIoCContainer c, Type requestedType, NamedParameterOverloads p, ResolveOptions o) => _instance;
        }

        private sealed class DelegateFactory : Factory
        {
            private readonly Func<TinyIoCContainer, NamedParameterOverloads, object> _factory;
            public DelegateFactory(Func<TinyIoCContainer, NamedParameterOverloads, object> factory) { _factory = factory; }
            public override object Get(TinyIoCContainer c, Type requestedType, NamedParameterOverloads p, ResolveOptions o)
            {
                try
                {
                    return _factory(c, p);
                }
                catch (Exception ex)
                {
                    throw new TinyIoCResolutionException(requestedType, ex);
                }
            }
        }

        public sealed class RegisterOptions
        {
            private readonly TinyIoCContainer _container;
            private readonly (Type, string) _key;

            internal RegisterOptions(TinyIoCContainer container, (Type, string) key)
            {
                _container = container;
                _key = key;
            }

            public RegisterOptions AsSingleton()
            {
                _container.Replace(_key, f => f.SingletonVariant);
                return this;
            }

            public RegisterOptions AsMultiInstance()
            {
                _container.Replace(_key, f => f.MultiInstanceVariant);
                return this;
            }
        }

        public static TinyIoCContainer Current { get; } = new TinyIoCContainer();

        private readonly object _padlock = new object();
        private readonly Dictionary<(Type, string), Factory> _registrations = new Dictionary<(Type, string), Factory>();

        private RegisterOptions RegisterInternal(Type registerType, string name, Factory factory)
        {
            var key = (registerType, name ?? string.Empty);
            lock (_padlock)
            {
                _registrations[key] = factory;
            }
            return new RegisterOptions(this, key);
        }

        private void Replace((Type, string) key, Func<Factory, Factory> variant)
        {
            lock (_padlock)
            {
                _registrations[key] = variant(_registrations[key]);
            }
        }

        // As TinyIoC: an interface or abstract registration is a singleton unless told otherwise.
        private static Factory DefaultFactory(Type registerType, Type implementation)
            => registerType.IsInterface || registerType.IsAbstract
                ? new SingletonFactory(implementation)
                : new MultiInstanceFactory(implementation);

        public RegisterOptions Register(Type registerType, object instance)
            => RegisterInternal(registerType, string.Empty, new InstanceFactory(instance));

        public RegisterOptions Register(Type registerType, Type registerImplementation)
            => RegisterInternal(registerType, string.Empty, DefaultFactory(registerType, registerImplementation));

        public RegisterOptions Register(Type registerType, Func<TinyIoCContainer, NamedParameterOverloads, object> factory)
            => RegisterInternal(registerType, string.Empty, new DelegateFactory(factory));

        public RegisterOptions Register<RegisterType>() where RegisterType : class
            => RegisterInternal(typeof(RegisterType), string.Empty, DefaultFactory(typeof(RegisterType), typeof(RegisterType)));

        public RegisterOptions Register<RegisterType>(string name) where RegisterType : class
            => RegisterInternal(typeof(RegisterType), name, DefaultFactory(typeof(RegisterType), typeof(RegisterType)));

        public RegisterOptions Register<RegisterType>(RegisterType instance) where RegisterType : class
            => RegisterInternal(typeof(RegisterType), string.Empty, new InstanceFactory(instance));

        public RegisterOptions Register<RegisterType>(Func<TinyIoCContainer, NamedParameterOverloads, RegisterType> factory) where RegisterType : class
            => RegisterInternal(typeof(RegisterType), string.Empty, new DelegateFactory((c, p) => factory(c, p)));

        public RegisterOptions Register<RegisterType, RegisterImplementation>() where RegisterType : class where RegisterImplementation : class, RegisterType
            => RegisterInternal(typeof(RegisterType), string.Empty, DefaultFactory(typeof(RegisterType), typeof(RegisterImplementation)));

        public RegisterOptions Register<RegisterType, RegisterImplementation>(string name) where RegisterType : class where RegisterImplementation : class, RegisterType
            => RegisterInternal(typeof(RegisterType), name, DefaultFactory(typeof(RegisterType), typeof(RegisterImplementation)));

        public RegisterOptions Register<RegisterType, RegisterImplementation>(RegisterImplementation instance) where RegisterType : class where RegisterImplementation : class, RegisterType
            => RegisterInternal(typeof(RegisterType), string.Empty, new InstanceFactory(instance));

        public object Resolve(Type resolveType)
            => ResolveInternal(resolveType, string.Empty, NamedParameterOverloads.Default, ResolveOptions.Default);

        public ResolveType Resolve<ResolveType>() where ResolveType : class
            => (ResolveType)Resolve(typeof(ResolveType));

        public ResolveType Resolve<ResolveType>(string name) where ResolveType : class
            => (ResolveType)ResolveInternal(typeof(ResolveType), name, NamedParameterOverloads.Default, ResolveOptions.Default);

        public bool CanResolve(Type resolveType)
            => CanResolveInternal(resolveType, string.Empty, NamedParameterOverloads.Default);

        public bool CanResolve<ResolveType>() where ResolveType : class
            => CanResolve(typeof(ResolveType));

        public bool TryResolve<ResolveType>(out ResolveType resolvedType) where ResolveType : class
        {
            try
            {
                resolvedType = Resolve<ResolveType>();
                return true;
            }
            catch (TinyIoCResolutionException)
            {
                resolvedType = null;
                return false;
            }
        }

        private Factory Find(Type type, string name)
        {
            lock (_padlock)
            {
                // A named request falls back to the unnamed registration, as TinyIoC does by default.
                if (!string.IsNullOrEmpty(name) && _registrations.TryGetValue((type, name), out var named))
                    return named;
                if (_registrations.TryGetValue((type, string.Empty), out var factory))
                    return factory;
                if (type.IsGenericType && _registrations.TryGetValue((type.GetGenericTypeDefinition(), name ?? string.Empty), out var open))
                    return open;
                return null;
            }
        }

        private object ResolveInternal(Type type, string name, NamedParameterOverloads parameters, ResolveOptions options)
        {
            var factory = Find(type, name);
            if (factory != null)
                return factory.Get(this, type, parameters, options);
            if (IsConstructable(type))
                return ConstructType(type, type, parameters, options);
            throw new TinyIoCResolutionException(type);
        }

        private bool CanResolveInternal(Type type, string name, NamedParameterOverloads parameters)
        {
            var factory = Find(type, name);
            if (factory != null)
                return factory.CanBuild(this, parameters);
            return IsConstructable(type) && CanConstruct(type, parameters);
        }

        private static bool IsConstructable(Type type)
            => type.IsClass && !type.IsAbstract && !type.IsPrimitive && type != typeof(string) && !type.ContainsGenericParameters
               && !typeof(Delegate).IsAssignableFrom(type);

        private static IEnumerable<ConstructorInfo> Constructors(Type type)
            => type.GetConstructors().OrderByDescending(c => c.GetParameters().Length);

        private bool CanConstruct(Type type, NamedParameterOverloads parameters)
            => Constructors(type).Any(c => CanUse(c, parameters));

        private bool CanUse(ConstructorInfo constructor, NamedParameterOverloads parameters)
        {
            foreach (var parameter in constructor.GetParameters())
            {
                if (parameters.TryGetValue(parameter.Name, out var value)
                    && (value == null ? !parameter.ParameterType.IsValueType : parameter.ParameterType.IsInstanceOfType(value)))
                    continue;
                if (parameter.ParameterType.IsPrimitive || parameter.ParameterType.IsValueType || parameter.ParameterType == typeof(string)
                    || parameter.ParameterType == constructor.DeclaringType)
                    return false;
                if (!CanResolveInternal(parameter.ParameterType, string.Empty, NamedParameterOverloads.Default))
                    return false;
            }
            return true;
        }

        public object ConstructType(Type requestedType, Type implementationType, ResolveOptions options)
            => ConstructType(requestedType, implementationType, NamedParameterOverloads.Default, options);

        public object ConstructType(Type requestedType, Type implementationType, NamedParameterOverloads parameters, ResolveOptions options)
        {
            var typeToConstruct = implementationType;
            if (typeToConstruct.IsGenericTypeDefinition && requestedType.IsGenericType)
                typeToConstruct = typeToConstruct.MakeGenericType(requestedType.GetGenericArguments());

            var constructor = Constructors(typeToConstruct).FirstOrDefault(c => CanUse(c, parameters));
            if (constructor == null)
                throw new TinyIoCResolutionException(typeToConstruct);

            var arguments = constructor.GetParameters()
                .Select(p => parameters.TryGetValue(p.Name, out var value) ? value : ResolveInternal(p.ParameterType, string.Empty, NamedParameterOverloads.Default, options))
                .ToArray();
            try
            {
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException ex)
            {
                throw new TinyIoCResolutionException(typeToConstruct, ex.InnerException);
            }
        }
    }
}
