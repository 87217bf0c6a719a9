using System;

namespace AlmeTix.Shared.Helpers
{
    /// <summary>
    /// A looser ItemCodeComparer for item sets, whose code carries a suffix on the code of the set's
    /// listing: dashes and case aside, two codes match when one begins with the other. Null or
    /// empty codes match nothing.
    /// </summary>
    public class FuzzyItemCodeComparer
    {
        public static FuzzyItemCodeComparer Default { get; } = new FuzzyItemCodeComparer();

        public bool Equals(string x, string y)
        {
            var a = x?.Replace("-", string.Empty);
            var b = y?.Replace("-", string.Empty);
            if (string.IsNullOrEmpty(a) || string.IsNullOrEmpty(b))
            {
                return false;
            }

            return a.StartsWith(b, StringComparison.OrdinalIgnoreCase) || b.StartsWith(a, StringComparison.OrdinalIgnoreCase);
        }
    }
}
