/*
 * XAML markup extension that returns the service registered in the Ioc container for Type, or null
 * when Type is unset; GetService also gives null rather than throwing when nothing is registered.
 */
using System;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.Forms.MarkupExtensions
{
    [ContentProperty(nameof(Type))]
    public class IocProviderExtension : IMarkupExtension
    {
        public Type Type { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return Type != null ? Ioc.Default.GetService(Type) : null;
        }
    }
}
