/*
 * The view model builds the country picker's data. Init loads the supported countries, and
 * SortCountries groups them into sections while building a flat list in which header rows are
 * Country objects carrying only a Name. In in-app mode the session's current country heads the
 * list under a translated "Selected" section. Otherwise a default country is marked Selected from
 * the device locale. UpdateSearchList switches CountriesToDisplay between the headered list and
 * filtered results. SelectCountry pushes the choice into BaseService statics and the keychain.
 * Init appends to the lists, so each call adds the countries again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Models.International;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Messages.Analytics;
using AlmeTix.Shared.Services.Interfaces;
using TelmeZo.Services;
using TelmeZo.Services.Interfaces;
using TelmeZo.Models;
using TelmeZo.ViewModels;

namespace TelmeZo.ViewModels.International
{
    public class CountrySelectorViewModel : BaseViewModel
    {
        public List<Country> CountriesSearchList;
        /// <summary>
        /// The headered list is returned unless a search term is active. In that case only the
        /// matching countries are shown, with no header rows.
        /// </summary>
        public List<Country> CountriesToDisplay
        {
            get
            {
                if (!IsSearchData)
                    return CountriesFlatListWithHeaders;

                return CountriesSearchList;
            }
        }

        public List<Country> CountriesFlatList = new List<Country>();
        public bool IsSearchData;
        public bool IsInAppSelection;
        public bool SearchBarIsVisible
        {
            get
            {
                return _countryProvider.CountrySelectorSearchBarIsVisible;
            }
        }
        public bool IsSorted
        {
            get
            {
                return _countryProvider.CountrySelectorIsSorted;
            }
        }
        
        /// <summary>
        /// Section titles map to their countries, either first letters when sorted or a single
        /// translated title. This dictionary is filled in step with CountriesFlatListWithHeaders.
        /// </summary>
        public readonly Dictionary<string, List<Country>> CountriesDictionary = new Dictionary<string, List<Country>>();
        public readonly List<Country> CountriesFlatListWithHeaders = new List<Country>();

        /// <summary>
        /// All services are resolved from the container when the instance is created. The cast of
        /// the client session to ClientSession throws InvalidCastException if a different
        /// implementation is registered.
        /// </summary>
        private readonly ICountryProvider _countryProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<ICountryProvider>();
        private readonly ITranslationProvider _translationProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IStringFormatProvider _stringFormatProvider = AlmeTix.Shared.Ioc.Default.GetRequiredService<IStringFormatProvider>();
        private readonly ILocale _locale = AlmeTix.Shared.Ioc.Default.GetRequiredService<ILocale>();
        private readonly IKeychainService _keychainService = AlmeTix.Shared.Ioc.Default.GetRequiredService<IKeychainService>();
        private readonly ClientSession _clientSession = (ClientSession)AlmeTix.Shared.Ioc.Default.GetRequiredService<IClientSession>();
        private readonly IMonetateService _monetateService = AlmeTix.Shared.Ioc.Default.GetRequiredService<IMonetateService>();


        public CountrySelectorViewModel()
        {
        }

        public void Init(bool isInAppSelection = false)
        {
            IsInAppSelection = isInAppSelection;
            CountriesFlatList.AddRange(_countryProvider.GetSupportedCountries());
            SortCountries();
        }

        public Country GetSelectedCountry()
        {
            return CountriesFlatList.FirstOrDefault(country => country.Selected);
        }

        /// <summary>
        /// A country with exactly one language uses it directly. Otherwise the selected language is
        /// used, then the default one, lowercased. The result is null if neither exists, and
        /// SelectCountry then falls back to "en-gb".
        /// </summary>
        private string SetSelectedLanguage(Country country)
        {
            if (country?.Languages?.Count == 1)
            {
                return country.Languages?.ElementAtOrDefault(0)?.LanguageCode?.ToLower();
            }
            else
            {
                var lang = country?.Languages?.FirstOrDefault(l => l.IsSelected) ??
                    country?.Languages?.FirstOrDefault(l => l.IsDefault);
                return lang?.LanguageCode?.ToLower();
            }
        }

        /// <summary>
        /// This method returns the lowercased LanguageTitle, not the code, of the selected or
        /// default language, or null when the country has neither.
        /// </summary>
        public string GetCurrentLanguageTitle(Country country)
        {
            var lang = country?.Languages?.FirstOrDefault(l => l.IsSelected) ??
                country?.Languages?.FirstOrDefault(l => l.IsDefault);

            if (lang == null)
                return null;

            return lang.LanguageTitle?.ToLower();
        }

        /// <summary>
        /// Null parts fall back to "gb" and "en-gb". The keychain save is waited on synchronously
        /// through Result. The order and Monetate services are reset only when the chosen country
        /// matches the session's country and the comparison on the next lines finds a difference.
        /// </summary>
        public bool SelectCountry(Country country)
        {
            BaseService.CountryCode = country?.CountryCode?.ToLower() ?? "gb";
            BaseService.LanguageCode = SetSelectedLanguage(country) ?? "en-gb";

            var isSaved = _keychainService.SaveUserPreferredCountry(country).Result;

            if (country?.CountryCode == _clientSession.Country?.CountryCode)
            {
                if (GetCurrentLanguageTitle(country) != _clientSession.Country?.SelectedLanguage.LanguageCode)
                {
                    _clientSession.orderService?.ResetService();
                    _monetateService.ResetService();
                }
            }

            return isSaved;
        }

        /// <summary>
        /// In in-app mode the first flat-list entry is the session country inserted by
        /// SortCountries, so it is skipped. For example, with [current, France, Spain] the term
        /// "fr" yields [France]. An empty term reuses the flat list itself.
        /// </summary>
        public void UpdateSearchList(string searchTerm)
        {
            if (!string.IsNullOrEmpty(searchTerm))
            {
                IsSearchData = true;
                CountriesSearchList = CountriesFlatList.Skip(IsInAppSelection ? 1 : 0)
                    .Where(x => x.Name.Contains(searchTerm, StringComparison.OrdinalIgnoreCase)).ToList();
            }
            else
            {
                IsSearchData = false;
                CountriesSearchList = CountriesFlatList;
            }
        }

        /// <summary>
        /// Sorting happens before grouping, so each first letter forms one contiguous section. For
        /// example, Finland and France both fall under "F".
        /// </summary>
        private void SortCountries()
        {
            if (IsSorted)
                CountriesFlatList = CountriesFlatList.OrderBy(x => x.Name).ToList();

            string sectionHeader;

            if (IsInAppSelection && !CountriesDictionary.ContainsKey("Selected"))
            {
                var selected = _stringFormatProvider.ToTitleCase(_translationProvider.Translate("Selected".ToLower()));
                CountriesDictionary.Add(selected, new List<Country>() { _clientSession.Country });
                CountriesFlatListWithHeaders.Add(new Country { Name = selected });
                CountriesFlatListWithHeaders.Add(_clientSession.Country);
            }
            
            foreach (var country in CountriesFlatList)
            {
                sectionHeader = IsSorted ? country.Name.Substring(0, 1) : _translationProvider.Translate("Available Countries");
                if (CountriesDictionary.ContainsKey(sectionHeader))
                {
                    CountriesDictionary.GetValueOrDefault(sectionHeader).Add(country);
                    CountriesFlatListWithHeaders.Add(country);
                }
                else
                {
                    CountriesDictionary.Add(sectionHeader, new List<Country>() { country });
                    CountriesFlatListWithHeaders.Add(new Country { Name = sectionHeader });
                    CountriesFlatListWithHeaders.Add(country);
                }
            }

            // The session country is inserted only after grouping, so this insert adds no section
            // entry. Its index-0 position is what UpdateSearchList skips.
            if (IsInAppSelection)
            {
                CountriesFlatList.Insert(0, _clientSession.Country);
            }
            else
            {
                SetDefaultCountry();
            }
        }

        /// <summary>
        /// The search tries the locale's country code first, ignoring case. It then tries the first
        /// code containing "gb". Nothing is marked when the dictionary is empty or no country
        /// matches.
        /// </summary>
        private void SetDefaultCountry()
        {
            if (CountriesDictionary == null || CountriesDictionary.Count <= 0) return;
            var country = CountriesFlatList.FirstOrDefault(country => country.CountryCode.Equals(_locale.CountryCode, StringComparison.OrdinalIgnoreCase));

            country ??= CountriesFlatList.FirstOrDefault(x => x.CountryCode.ToLower().Contains("gb"));
            if (country != null)
            {
                country.Selected = true;
            }
        }
    }
}
