using System;
using System.Collections.Generic;
using System.Globalization;

namespace Next.Droid.Platform.Controls
{
    /// <summary>
    /// Orders strings that hold numbers (prices) by their value, so "9" comes before "10";
    /// a string that is not a number sorts after the numbers, by its text.
    /// </summary>
    public class NumericStringComparer : IComparer<string>
    {
        public static readonly NumericStringComparer Default = new NumericStringComparer();

        public int Compare(string x, string y)
        {
            bool xIsNumber = decimal.TryParse(x, NumberStyles.Number, CultureInfo.InvariantCulture, out var xValue);
            bool yIsNumber = decimal.TryParse(y, NumberStyles.Number, CultureInfo.InvariantCulture, out var yValue);
            if (xIsNumber && yIsNumber) return xValue.CompareTo(yValue);
            if (xIsNumber != yIsNumber) return xIsNumber ? -1 : 1;
            return string.CompareOrdinal(x, y);
        }
    }
}
