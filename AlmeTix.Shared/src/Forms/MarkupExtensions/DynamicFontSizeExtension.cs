/*
 * XAML markup extension that returns a one-way binding to an IDynamicTypeHelper taken from the Ioc
 * container. The binding path is an indexer built from Category and Size, so the target property
 * takes whatever value the helper's indexer returns for that category and base size. Category
 * defaults to "Text", and Size is the content property.
 */
using System;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.Forms.MarkupExtensions
{
    [ContentProperty(nameof(Size))]
    public class DynamicFontSizeExtension : IMarkupExtension<BindingBase>
    {
        /// <summary>
        /// Resolved each time the extension is constructed, so the container must be configured
        /// before any XAML using it is parsed.
        /// </summary>
        private readonly IDynamicTypeHelper _dynamicTypeHelper = Ioc.Default.GetRequiredService<IDynamicTypeHelper>();

        public double Size { get; set; }

        public string Category { get; set; } = "Text";

        /// <summary>
        /// Usage: <Style TargetType="BaseLabel"
        ///     x:Key="DynamicFontSizeExtension_MarkupExtensions"
        ///     xmlns:markups="clr-namespace:AlmeTix.Shared.Forms.MarkupExtensions"
        ///     ApplyToDerivedTypes="True">
        ///     <Setter
        ///         Property="FontSize"
        ///         Value="{markups:DynamicFontSize Category=Title, Size=17}" />
        ///</Style>
        /// </summary>
        public BindingBase ProvideValue(IServiceProvider serviceProvider)
        {
            var binding = new Binding
            {
                Mode = BindingMode.OneWay,
                Path = $"{Category}[{Size}]",
                Source = _dynamicTypeHelper
            };

            return binding;
        }

        /// <summary>
        /// The non-generic interface forwards to the typed overload so both routes return the same
        /// binding.
        /// </summary>
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
