using System.Collections.Generic;

namespace AlmeTix.Shared.Models.CollectInStore
{
    /// <summary>
    /// Stores near a postcode and the item's stock in each.
    /// </summary>
    public class CollectInStoreResponse
    {
        public List<CollectInStoreItemOption> ItemOptions { get; set; }
    }

    /// <summary>
    /// One item option (item code followed by option number) and the branches near the postcode.
    /// </summary>
    public class CollectInStoreItemOption
    {
        public string ItemOptionName { get; set; }
        public List<CollectInStoreBranch> Branches { get; set; }
    }

    public class CollectInStoreBranch
    {
        public string BranchNumber { get; set; }
        public int Stock { get; set; }
        public bool IsClosingSoon { get; set; }
        public CollectInStoreBranchData BranchData { get; set; }
    }

    public class CollectInStoreBranchData
    {
        public string BranchName { get; set; }
        /// <summary>
        /// Comma-separated address lines, without the postcode.
        /// </summary>
        public string BranchDisplayAddress { get; set; }
        public string BranchPostcode { get; set; }
        public double Distance { get; set; }
        public string OpeningTime { get; set; }
        public string CistOpeningMessage { get; set; }
    }
}
