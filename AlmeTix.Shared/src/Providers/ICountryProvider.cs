/*
 * Declares what a country source must supply: the supported countries, a default country for a
 * country and language code, contingency contact details and flags for the country selector.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using AlmeTix.Shared.Models.International;

namespace AlmeTix.Shared.Providers
{
    public interface ICountryProvider
    {
        bool CountrySelectorSearchBarIsVisible { get; }
        bool CountrySelectorIsSorted { get; }
        string DefaultContingencyPhoneNumber { get; }
        string DefaultContingencyUrl { get; }
        Country GetDefaultCountry(string countryCode, string languageCode);
        List<Country> GetSupportedCountries();
#nullable enable
        /// <summary>
        /// A non-null country argument yields a non-null result, so the nullable analysis needs no
        /// null check after such calls.
        /// </summary>
        [return: NotNullIfNotNull("country")]
        Country? FixCountry(Country? country);
#nullable disable
    }
}
