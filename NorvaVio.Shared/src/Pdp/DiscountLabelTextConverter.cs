/*
 * Picks discount label text with the same test as the colour converter: true gives the literal
 * "Offer" for branded markdown outside international sessions, otherwise the translated "Sale
 * Price"; anything else gives an empty string.
 */
using System;
using System.Globalization;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Forms;

namespace NorvaVio.Shared.Pdp {
    public class DiscountLabelTextConverter : IValueConverter {
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        private readonly IInternationalService _internationalService = Ioc.Default.GetRequiredService<IInternationalService>();
        /// <summary>
        /// Resolved at construction like the other services, but only used on the sale-price
        /// branch.
        /// </summary>
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();

        public object? Convert ( object? value, Type targetType, object parameter, CultureInfo culture ) {
            if ( value is true ) {
                if ( _valueProvider.IsBrandedMarkdownSupported && !_internationalService.IsInternational ) {
                    // Returned untranslated; this branch only runs when the session is not
                    // international.
                    return "Offer";
                } else {
                    return _translationProvider.Translate("Sale Price");
                }
            }

            // Empty text rather than null for false, null or non-bool input.
            return string.Empty;
        }

        public object? ConvertBack ( object? value, Type targetType, object parameter, CultureInfo culture ) {
            // One-way only: a two-way binding throws when it writes back.
            throw new NotSupportedException();
        }
    }
}
