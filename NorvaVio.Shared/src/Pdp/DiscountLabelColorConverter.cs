/*
 * Maps a bound flag to a discount label colour: true gives BrandedMarkdownColor when branded
 * markdown is supported and the session is not international, otherwise DiscountedColor; anything
 * else gives black.
 */
using System;
using System.Globalization;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Forms;

namespace NorvaVio.Shared.Pdp {
    public class DiscountLabelColorConverter : IValueConverter {
        /// <summary>
        /// Both services are resolved from Ioc.Default when the converter is constructed, so they
        /// must be registered before XAML creates it, or GetRequiredService throws.
        /// </summary>
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        private readonly IInternationalService _internationalService = Ioc.Default.GetRequiredService<IInternationalService>();

        public Color BrandedMarkdownColor { get; set; }
        public Color DiscountedColor { get; set; }

        public object? Convert ( object? value, Type targetType, object parameter, CultureInfo culture ) {
            // Only a boxed true matches; false, null or a non-bool falls through to black.
            if ( value is true ) {
                if ( _valueProvider.IsBrandedMarkdownSupported && !_internationalService.IsInternational ) {
                    return BrandedMarkdownColor;
                } else {
                    return DiscountedColor;
                }
            }

            return Color.Black;
        }

        public object? ConvertBack ( object? value, Type targetType, object parameter, CultureInfo culture ) {
            throw new NotSupportedException();
        }
    }
}
