using System;
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Models.International;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Providers
{
    /// <summary>
    /// Country lookups every brand shares. Countries are matched by code without regard to case;
    /// a language asked for as "en" matches "en-gb". The United Kingdom is the home country, listed
    /// where a brand lists no countries of its own.
    /// </summary>
    public abstract class BaseCountryProvider
    {
        private const string HomeCountryCode = "gb";

        protected BaseCountryProvider(IEssentials essentials)
        {
            Essentials = essentials;
        }

        protected IEssentials Essentials { get; }

        public abstract string Realm { get; }

        /// <summary>
        /// A new list each call, so a caller that changes it or its countries' selection leaves
        /// the next caller's copy alone.
        /// </summary>
        public virtual List<Country> GetSupportedCountries()
        {
            return new List<Country>
            {
                new Country
                {
                    Name = "United Kingdom",
                    CountryCode = HomeCountryCode,
                    CountryCodeAlpha2 = "GB",
                    Languages = new List<Language>
                    {
                        new Language
                        {
                            IsDefault = true,
                            LanguageCode = "en-gb",
                            LanguageTitle = "English"
                        }
                    }
                }
            };
        }

        /// <summary>
        /// The served country of the code, or null when it is not served, so the country
        /// selector shows its list.
        /// </summary>
        public virtual Country GetDefaultCountry(string countryCode, string languageCode)
        {
            var country = FindCountry(GetSupportedCountries(), countryCode);

            SelectLanguage(country, languageCode);
            return country;
        }

        /// <summary>
        /// Brings a stored country up to date with the served one of the same code, keeping the
        /// language that was selected. A country no longer served comes back as it was stored.
        /// </summary>
        public virtual Country FixCountry(Country country)
        {
            if (country == null)
            {
                return null;
            }

            var supportedCountry = FindCountry(GetSupportedCountries(), country.CountryCode);
            if (supportedCountry == null)
            {
                return country;
            }

            var selectedLanguageCode = country.Languages?.FirstOrDefault(language => language.IsSelected)?.LanguageCode;
            SelectLanguage(supportedCountry, selectedLanguageCode);
            return supportedCountry;
        }

        private static Country FindCountry(IEnumerable<Country> countries, string countryCode) =>
            countries.FirstOrDefault(country => string.Equals(country.CountryCode, countryCode, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Selects the language whose code is or starts with languageCode, else the country's
        /// default language, else its first.
        /// </summary>
        private static void SelectLanguage(Country country, string languageCode)
        {
            var languages = country?.Languages;
            if (languages == null || languages.Count == 0)
            {
                return;
            }

            var selected = (string.IsNullOrEmpty(languageCode)
                    ? null
                    : languages.FirstOrDefault(language => string.Equals(language.LanguageCode, languageCode, StringComparison.OrdinalIgnoreCase))
                      ?? languages.FirstOrDefault(language => language.LanguageCode?.StartsWith(languageCode + "-", StringComparison.OrdinalIgnoreCase) ?? false))
                ?? languages.FirstOrDefault(language => language.IsDefault)
                ?? languages[0];

            foreach (var language in languages)
            {
                language.IsSelected = language == selected;
            }
        }
    }
}
