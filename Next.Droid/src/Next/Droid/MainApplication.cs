using System;
using System.Collections.ObjectModel;
using Android.App;
using Android.Content;
using Android.Runtime;
using Microsoft.Extensions.DependencyInjection;
using TinyIoC;
using AlmeTix.Shared;
using AlmeTix.Shared.Forms;

namespace Next.Droid
{
    /// <summary>
    /// The app's Android Application: created before any activity, it sets up what every screen
    /// relies on.
    /// </summary>
    [Application]
    public class MainApplication : Application
    {
        public MainApplication(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // Essentials tracks the current activity from here on; Forms is ready for the first page.
            Xamarin.Essentials.Platform.Init(this);
            Xamarin.Forms.Forms.Init(this, null);

            // The app's one container is TinyIoC's, the one Ioc.Default and IoCContainer.Current
            // read. Each registration reaches it as it is added, so the providers the bootstrappers
            // build from Ioc.Default while registering already resolve the services before them.
            TinyIoCContainer.Current.Register<IServiceProvider>(Ioc.Default);
            TinyIoCContainer.Current.Register((IServiceProviderIsService)Ioc.Default);
            var services = new TinyIoCServiceCollection();
            services.AddSingleton<Context>(this);
            services.AddTransient(typeof(Lazy<>), typeof(LazyService<>));
            StaticBootstrapper.RegisterServices(services, Ioc.Default);
            TelmeZo.Infrastructure.StaticBootstrapper.PostPlatformBootstrapperRegistration(services);

            // The Forms application whose resources (colours, styles, fonts) the pages look up.
            Xamarin.Forms.Application.Current = FormsApp.Singleton;
        }

        /// <summary>
        /// A Lazy&lt;T&gt; the services ask for: T is resolved on first use of Value, not before.
        /// </summary>
        private sealed class LazyService<T> : Lazy<T>
        {
            public LazyService(IServiceProvider serviceProvider)
                : base(() => serviceProvider.GetRequiredService<T>())
            {
            }
        }

        /// <summary>
        /// The service collection the bootstrappers fill, registering each service in TinyIoC with
        /// its lifetime; a later registration of the same type replaces the earlier one.
        /// </summary>
        private sealed class TinyIoCServiceCollection : Collection<ServiceDescriptor>, IServiceCollection
        {
            protected override void InsertItem(int index, ServiceDescriptor item)
            {
                base.InsertItem(index, item);
                var container = TinyIoCContainer.Current;
                if (item.ImplementationInstance != null)
                {
                    container.Register(item.ServiceType, item.ImplementationInstance);
                }
                else if (item.ImplementationFactory != null)
                {
                    var factory = item.ImplementationFactory;
                    var single = new Lazy<object>(() => factory(Ioc.Default));
                    container.Register(item.ServiceType, (c, p) => item.Lifetime == ServiceLifetime.Transient ? factory(Ioc.Default) : single.Value);
                }
                else if (item.Lifetime == ServiceLifetime.Transient)
                {
                    container.Register(item.ServiceType, item.ImplementationType).AsMultiInstance();
                }
                else
                {
                    container.Register(item.ServiceType, item.ImplementationType).AsSingleton();
                }
            }
        }
    }
}
