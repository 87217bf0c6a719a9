using System;
using Microsoft.Extensions.DependencyInjection;
using TinyIoC;

namespace AlmeTix.Shared.DependencyInjection
{
    /// <summary>
    /// The IServiceProvider over a TinyIoC container, so GetService / GetRequiredService reach
    /// TinyIoC's registrations. A type the container cannot resolve gives null, as
    /// IServiceProvider.GetService requires. IsService tells Construct which constructor
    /// parameters the container can fill.
    /// </summary>
    public class TelnoLix : IServiceProvider, IServiceProviderIsService
    {
        private readonly TinyIoCContainer _container;

        public TelnoLix(TinyIoCContainer container)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == null) throw new ArgumentNullException(nameof(serviceType));
            return _container.CanResolve(serviceType) ? _container.Resolve(serviceType) : null;
        }

        public bool IsService(Type serviceType) => _container.CanResolve(serviceType);
    }
}
