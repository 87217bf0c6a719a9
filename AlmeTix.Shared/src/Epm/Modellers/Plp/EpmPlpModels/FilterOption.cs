using System.Collections.Generic;
namespace AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels
{
    /// <summary>
    /// One option of an EPM search filter: its label, the value sent back when it is chosen, how
    /// many products it has, and whether it is chosen now.
    /// </summary>
    public class FilterOption
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public int Count { get; set; }
        public bool Selected { get; set; }
        /// <summary>
        /// The option values of other true/false filters that cannot be chosen with this one.
        /// </summary>
        public List<string> IncompatibleWith { get; set; }
    }

    /// <summary>
    /// Options are the same when their filter value and name are, whichever object holds them.
    /// </summary>
    public class FilterOptionComparer : IEqualityComparer<FilterOption>
    {
        public bool Equals(FilterOption x, FilterOption y) => x?.Value == y?.Value && x?.Name == y?.Name;

        public int GetHashCode(FilterOption obj) => (obj?.Value, obj?.Name).GetHashCode();
    }
}
