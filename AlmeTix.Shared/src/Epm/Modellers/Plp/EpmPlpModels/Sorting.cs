using System.Collections.Generic;

namespace AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels
{
    /// <summary>
    /// The sort orders an EPM product search offers and the value of the one in use.
    /// </summary>
    public class Sorting
    {
        public string Selected { get; set; }
        public List<SortOption> Options { get; set; } = new List<SortOption>();
    }

    public class SortOption
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
