using System.Collections.Generic;

namespace AlmeTix.Shared.Models.Monetate
{
    /// <summary>
    /// A banner a Monetate decision asks the page to show, and the quick filters it carries.
    /// </summary>
    public class MonetateBannerContentData
    {
        public string ImageURL { get; set; }
        public string MessageType { get; set; }
        public string Variable { get; set; }
        public List<QuickFilter> QuickFilters { get; set; }
    }
}
