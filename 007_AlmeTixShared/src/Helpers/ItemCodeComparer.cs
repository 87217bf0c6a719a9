using System;
using System.Collections.Generic;

namespace AlmeTix.Shared.Helpers
{
    /// <summary>
    /// Compares item codes with and without dashes alike, ignoring case: "12-345" equals "12345".
    /// </summary>
    public class ItemCodeComparer : IEqualityComparer<string>
    {
        public static ItemCodeComparer Default { get; } = new ItemCodeComparer();

        public bool Equals(string x, string y) =>
            string.Equals(x?.Replace("-", ""), y?.Replace("-", ""), StringComparison.OrdinalIgnoreCase);

        public int GetHashCode(string obj) =>
            StringComparer.OrdinalIgnoreCase.GetHashCode(obj?.Replace("-", "") ?? string.Empty);
    }
}
