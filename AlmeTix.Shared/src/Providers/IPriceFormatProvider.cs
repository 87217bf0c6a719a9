/*
 * Parses price text into a decimal and formats price strings. Its showZeroDecimal switch defaults
 * to false.
 */
using System;

namespace AlmeTix.Shared.Providers
{
    [Obsolete("Please use IPriceFormatter")]
    public interface IPriceFormatProvider
    {
        decimal ParsePrice(string priceString);

        string FormattedPrice(string price, bool showZeroDecimal = false);
    }
}
