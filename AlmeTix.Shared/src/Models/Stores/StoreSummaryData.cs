using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A list of stores from the store API (all stores or a search page).
    /// </summary>
    public class StoreSummaryData
    {
        public List<StoreSummary> Stores { get; set; }
    }

    /// <summary>
    /// The store types the list can be filtered by; "All UK Stores" stands for no filter.
    /// </summary>
    public class StoreTypes
    {
        public List<StoreType> Types { get; set; }
    }

    public class StoreType
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
