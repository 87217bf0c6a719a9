/*
 * XAML markup extension that translates its Text content through an ITranslationProvider resolved
 * from the Ioc container in the constructor. The translation is done once in ProvideValue and the
 * result is a plain string, not a binding, so the target keeps that value.
 */
using System;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Providers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.Forms.MarkupExtensions
{
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension<string>
    {
        private readonly ITranslationProvider _translationProvider;

        public TranslateExtension()
        {
            _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        }

        public string Text { get; set; }

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            return _translationProvider.Translate(Text);
        }

        /// <summary>
        /// The non-generic interface path forwards to the typed overload.
        /// </summary>
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
