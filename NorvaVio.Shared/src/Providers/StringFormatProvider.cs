using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;

namespace NorvaVio.Shared.Providers
{
    /// <summary>
    /// Text clean-up and casing used by titles, prices and image links. Letters, digits and spaces
    /// are ordinary characters; anything else counts as special.
    /// </summary>
    public class StringFormatProvider : IStringFormatProvider
    {
        private const string Ellipses = "...";
        private static readonly Regex SpecialCharacters = new("[^\\p{L}\\p{N}\\s]");
        private static readonly Regex HtmlTags = new("<[^>]*>");

        private readonly ITranslationProvider _translationProvider;

        public StringFormatProvider(ITranslationProvider translationProvider)
        {
            _translationProvider = translationProvider;
        }

        public string TruncateTailValueWithEllipses(string value, int maxChar)
        {
            if (string.IsNullOrEmpty(value) || value.Length <= maxChar)
            {
                return value;
            }

            return value.Substring(0, maxChar - Ellipses.Length) + Ellipses;
        }

        public string RemoveWhitespace(string value) =>
            value == null ? null : new string(value.Where(c => !char.IsWhiteSpace(c)).ToArray());

        public string ReplaceSpecialCharacters(string text, string replacement) =>
            text == null ? null : SpecialCharacters.Replace(text, replacement ?? string.Empty);

        public string RemoveWhitespaceAndSpecialCharacters(string text) =>
            RemoveWhitespace(ReplaceSpecialCharacters(text, string.Empty));

        /// <summary>
        /// Lower-cases first, so "SUMMER DRESS" becomes "Summer Dress"; null stays null.
        /// </summary>
        public string ToTitleCase(string title) =>
            string.IsNullOrEmpty(title) ? title : CultureInfo.CurrentCulture.TextInfo.ToTitleCase(title.ToLower(CultureInfo.CurrentCulture));

        public bool ContainsSpecialCharacters(string text) =>
            !string.IsNullOrEmpty(text) && SpecialCharacters.IsMatch(text);

        public string SentenceCase(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            var lower = input.ToLower(CultureInfo.CurrentCulture);
            return char.ToUpper(lower[0], CultureInfo.CurrentCulture) + lower.Substring(1);
        }

        public string StripHtml(string text) =>
            string.IsNullOrEmpty(text) ? text : WebUtility.HtmlDecode(HtmlTags.Replace(text, string.Empty)).Trim();

        public string Format(string text, TextCaseRequest caseRequest) =>
            caseRequest switch
            {
                TextCaseRequest.ForceCaps => text?.ToUpper(CultureInfo.CurrentCulture),
                TextCaseRequest.ForceTitleCase => ToTitleCase(text),
                _ => text
            };

        /// <summary>
        /// "Was" plus the price, e.g. "Was £20"; no price gives an empty text.
        /// </summary>
        public string FormatWasPriceText(string itemWasPrice) =>
            string.IsNullOrEmpty(itemWasPrice) ? string.Empty : string.Format(_translationProvider.Translate("Was {0}"), itemWasPrice);

        /// <summary>
        /// The image manager serves the item by its bare code when Akamai imagery is on; otherwise
        /// the search image folder does.
        /// </summary>
        public string FormatShoppingListItemImageUrl(IAppValueProvider valueProvider, string itemWithoutDashes, bool isAkamaiEnabled)
        {
            var baseUrl = isAkamaiEnabled ? valueProvider.ProductImageManagerBaseImageUrl : valueProvider.SearchBaseImageUrl;
            return $"{baseUrl}{itemWithoutDashes}.jpg";
        }
    }
}
