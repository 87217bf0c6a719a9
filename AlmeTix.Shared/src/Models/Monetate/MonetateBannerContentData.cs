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
        public string ContentText { get; set; }
        public List<QuickFilter> QuickFilters { get; set; }
        public BrandedResultsBanner BrandedResultsBanner { get; set; }
    }

    /// <summary>
    /// The banner over a branded product list, in a landscape and a portrait picture.
    /// </summary>
    public class BrandedResultsBanner
    {
        public List<GenericBanner> GenericBanner { get; set; }
    }

    public class GenericBanner
    {
        public string LandscapeImageUrl { get; set; }
        public string PortraitImageUrl { get; set; }
    }
}
