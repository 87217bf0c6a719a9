using System.Collections.Generic;

namespace AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels
{
    /// <summary>
    /// A filter group of an EPM product search: its options, or for a price range its bounds and
    /// the bounds chosen. Display is false for a group the current results do not offer.
    /// </summary>
    public class Filter
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public FilterType Type { get; set; }
        public bool Display { get; set; } = true;
        public List<FilterOption> Options { get; set; } = new List<FilterOption>();
        public int? Min { get; set; }
        public int? Max { get; set; }
        public int? SelectedMin { get; set; }
        public int? SelectedMax { get; set; }
    }
}
