using System.Collections.Generic;
using Newtonsoft.Json;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Models.International
{
    /// <summary>
    /// Class to interpret the API's provide of language strings
    /// </summary>
    public class TranslatableString
    {
        /// <summary>
        /// Text to use when no language-specific entry is supplied.
        /// </summary>
        public string DefaultText { get; set; }
        /// <summary>
        /// Maps language key to translated text; may be null when the source supplies none.
        /// </summary>
        public IDictionary<string, string> Languages { get; set; }
    }
}
