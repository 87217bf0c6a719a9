/*
 * Collects text helpers for truncation, whitespace and special-character removal, case conversion,
 * HTML stripping, and price and image URL formatting. Format applies whichever case a
 * TextCaseRequest asks for. FormatShoppingListItemImageUrl builds a URL from an IAppValueProvider
 * and an undashed item code, with a flag for Akamai.
 */
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.Providers
{
    public interface IStringFormatProvider
    {
        /// <returns>Value with solax chars at end</returns>
        /// <param name="value"></param>
        /// <param name="maxChar">Must be at least 3 characters to allow for '...'</param>
        string TruncateTailValueWithEllipses(string value, int maxChar);

        string RemoveWhitespace(string value);

        /// <summary>
        /// The caller supplies the replacement text rather than it being fixed, so the same method
        /// can strip or substitute characters.
        /// </summary>
        string ReplaceSpecialCharacters(string text, string replacement);

        string RemoveWhitespaceAndSpecialCharacters(string text);

        string ToTitleCase(string title);

        bool ContainsSpecialCharacters(string text);

        string SentenceCase(string input);

        string StripHtml(string text);

        string Format(string text, TextCaseRequest caseRequest);

        string FormatWasPriceText(string itemWasPrice);

        string FormatShoppingListItemImageUrl(IAppValueProvider valueProvider, string itemWithoutDashes, bool isAkamaiEnabled);
    }
}
