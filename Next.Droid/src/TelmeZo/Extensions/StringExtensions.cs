using System;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;

namespace TelmeZo.Extensions
{
    /// <summary>
    /// String helpers for the app's screens: translation, title case, item codes and page addresses.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// The text in the session's language, through the registered ITranslationProvider.
        /// </summary>
        public static string Translate(this string text) =>
            Ioc.Default.GetRequiredService<ITranslationProvider>().Translate(text);

        /// <summary>
        /// The item code in its dashed display form, through the registered IItemCodeFormatProvider.
        /// </summary>
        public static string AddDashesInItemCode(this string itemCode) =>
            Ioc.Default.GetRequiredService<IItemCodeFormatProvider>().AddDashesInItemCode(itemCode);

        /// <summary>
        /// The text in title case, through the registered IStringFormatProvider.
        /// </summary>
        public static string ToTitleCase(this string text) =>
            Ioc.Default.GetRequiredService<IStringFormatProvider>().ToTitleCase(text);

        public static bool NotNullOrEmpty(this string text) => !string.IsNullOrEmpty(text);

        /// <summary>
        /// Whether the address is one of the shop's browsing pages: a "/shop" category or a
        /// "/search" results page.
        /// </summary>
        public static bool IsShoppingUrl(this string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return false;
            }

            var path = Uri.TryCreate(url, UriKind.Absolute, out var uri) ? uri.AbsolutePath : url;
            return path.StartsWith("/shop", StringComparison.OrdinalIgnoreCase)
                || path.StartsWith("/search", StringComparison.OrdinalIgnoreCase);
        }
    }
}
