/*
 * Chooses the none, single or plural text from a count, translates it and formats the count into
 * its placeholder. The string overload treats integer strings as counts and blank strings as zero,
 * and otherwise formats the raw string into the translated plural.
 */
using AlmeTix.Shared.Providers;

namespace AlmeTix.Shared.Extensions
{
    public static class TranslationProviderExtensions
    {
        public static string Translate(this ITranslationProvider translationProvider, int value, string plural,
            string single = null, string none = null)
        {
            // A count of 1 with no single form falls back to plural; negative counts always use
            // plural.
            var whichVersion = value switch
            {
                0 => none ?? plural,
                1 => single ?? plural,
                _ => plural
            };
            return string.Format(translationProvider.Translate(whichVersion), value);
        }

        public static string Translate(this ITranslationProvider translationProvider, string value, string plural,
            string single = null, string none = null)
        {
            // Whenever Translate is called with a single string parameter, assume it's plural
            if (int.TryParse(value, out var intValue))
                return Translate(translationProvider, intValue, plural, single, none);

            if (string.IsNullOrWhiteSpace(value))
                return Translate(translationProvider, 0, plural, single, none);

            return string.Format(translationProvider.Translate(plural), value);
        }
    }
}
