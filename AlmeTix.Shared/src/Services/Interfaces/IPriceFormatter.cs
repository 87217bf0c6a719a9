using System.Collections.Generic;

namespace AlmeTix.Shared.Services.Interfaces
{
    /// <summary>
    /// Formats and parses prices under the project's currency rules. Formatting and parsing should
    /// round-trip, because filters parse the strings this interface produces.
    /// </summary>
    public interface IPriceFormatter
    {
        /// <summary>
        /// Formats a raw string price into a price with the correct formatting for the project.
        /// </summary>
        string FormatPrice(string price, bool showZeroDecimals = false);

        /// <summary>
        /// Formats a raw string price and/or a minimum price into a price range formatted for the project.
        /// </summary>
        string FormatPrice(string price, string minPrice, bool showZeroDecimals = false, bool isForAccessibility = false);

        /// <summary>
        /// Formats a raw string price and/or a minimum price into a price range formatted for the project.
        /// </summary>
        string FormatPrice(IEnumerable<string> prices, bool showZeroDecimals = false, bool isForAccessibility = false);

        /// <summary>
        /// Formats a raw decimal into returned string into a price with the correct formatting for the project.
        /// </summary>
        string FormatPrice(decimal price, bool showZeroDecimals = false);

        /// <summary>
        /// Formats a raw decimal and/or a minimum prices into a price range formatted for the project.
        /// </summary>
        string FormatPrice(decimal price, decimal minPrice, bool showZeroDecimals = false, bool isForAccessibility = false);

        /// <summary>
        /// Formats a raw decimals and/or a minimum prices into a price range formatted for the project.
        /// </summary>
        string FormatPrice(IEnumerable<decimal> prices, bool showZeroDecimals = false, bool isForAccessibility = false);

        /// <summary>
        /// Retrieves the currency symbol for the project from its configuration file.
        /// </summary>
        string GetCurrencySymbol();

        /// <summary>
        /// Parses a string into a decimal obeying project rules.
        /// </summary>
        decimal ParsePrice(string priceString);

        /// <summary>
        /// Attempts to parse a string into a decimal obeying project rules.
        /// </summary>
        bool TryParse(string s, out decimal result);

        /// <summary>
        /// Parses a price range from its presenation format e.g. £1.23 - £4.56
        /// Routes prices of style £1.23+ into a range of £1.23-£1.23 defaulting
        /// the end of the range to the start of the range.
        /// </summary>
        /// <returns>If parsing successful then true and with results populated
        /// with either a two element or single element collection.  Else if parsing
        /// fails then false.</returns>
        /// <remarks>Used by filters to help create filters on price ranges.</remarks>
        bool TryParseRange(string priceRange, out IReadOnlyList<decimal> results);
    }
}
