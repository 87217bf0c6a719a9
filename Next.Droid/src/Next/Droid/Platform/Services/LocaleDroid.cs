/*
 * Reports the Java default locale on each access: country and language codes plus their display
 * names, such as GB beside United Kingdom.
 */
using TelmeZo.Services.Interfaces;
using Java.Util;

namespace Next.Droid.Platform.Services
{
    public class LocaleDroid : ILocale
    {
        public string CountryCode => Locale.Default.Country;

        public string Country => Locale.Default.DisplayCountry;

        public string LanguageCode => Locale.Default.Language;

        public string Language => Locale.Default.DisplayLanguage;
    }
}
