using System;
using System.Collections.Generic;

namespace AlmeTix.Shared.Helpers
{
    /// <summary>
    /// Compares item codes as the same code whether written with dashes or without, in any case:
    /// "123-456" equals "123456". Two nulls are equal; null and a code are not.
    /// </summary>
    public class ItemCodeComparer : IEqualityComparer<string>
    {
        public static ItemCodeComparer Default { get; } = new ItemCodeComparer();

        public bool Equals(string x, string y) => string.Equals(Normalise(x), Normalise(y), StringComparison.OrdinalIgnoreCase);

        public int GetHashCode(string obj) => StringComparer.OrdinalIgnoreCase.GetHashCode(Normalise(obj) ?? string.Empty);

        private static string Normalise(string itemCode) => itemCode?.Replace("-", string.Empty);
    }
}
