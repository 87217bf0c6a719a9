using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TelmeZo.Services;
using AlmeTix.Shared.Models.International;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Providers
{
    /// <summary>
    /// Translates the app's English strings into the language the services use
    /// (BaseService.LanguageCode). The strings come from the resource InitAsync loads: a JSON
    /// object keyed by the English text, each value a TranslatableString. Text with no entry, or
    /// no entry for the language, comes back as the entry's DefaultText or else unchanged.
    /// </summary>
    public class TranslationProvider : ITranslationProvider
    {
        public const string StringsResourceName = "Translations.json";

        private IDictionary<string, TranslatableString> _strings = new Dictionary<string, TranslatableString>();

        public string Translate(string text)
        {
            if (string.IsNullOrEmpty(text) || !_strings.TryGetValue(text, out var entry) || entry == null)
            {
                return text;
            }

            // "fr-fr" is looked up as given, then as "fr".
            var language = BaseService.LanguageCode ?? string.Empty;
            if (entry.Languages != null)
            {
                foreach (var key in new[] { language, language.Length > 2 ? language.Substring(0, 2) : null })
                {
                    if (!string.IsNullOrEmpty(key) && entry.Languages.TryGetValue(key, out var translated) && !string.IsNullOrEmpty(translated))
                    {
                        return translated;
                    }
                }
            }

            return string.IsNullOrEmpty(entry.DefaultText) ? text : entry.DefaultText;
        }

        public async Task InitAsync(IAssemblyResourceLoader loader)
        {
            var json = await loader.LoadStringAsync(StringsResourceName);
            if (string.IsNullOrEmpty(json))
            {
                return;
            }

            var strings = JsonConvert.DeserializeObject<Dictionary<string, TranslatableString>>(json);
            if (strings != null)
            {
                _strings = new Dictionary<string, TranslatableString>(strings, StringComparer.Ordinal);
            }
        }
    }
}
