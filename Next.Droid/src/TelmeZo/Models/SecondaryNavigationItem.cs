using System.Collections.Generic;
using AlmeTix.Shared.Models;

namespace TelmeZo.Models
{
    /// <summary>One row of a department's secondary navigation.</summary>
    public abstract class SecondaryNavigationItem
    {
        public string Text { get; set; }
    }

    /// <summary>A collection row (new in, storefront, images, mission blocks) at the top of a department.</summary>
    public abstract class SecondaryNavigationCollectionLink : SecondaryNavigationItem
    {
        public bool IsNewIn { get; set; }
    }

    public class SecondaryNavigationCollectionTextLink : SecondaryNavigationCollectionLink
    {
        public string Url { get; set; }
        public bool IsStorefront { get; set; }
    }

    public class SecondaryNavigationCollectionImageLink : SecondaryNavigationCollectionLink
    {
        public string ImageUrl { get; set; }
    }

    public class SecondaryNavigationCollectionMissionBlockLink : SecondaryNavigationCollectionLink
    {
        public IReadOnlyList<MissionBlock> MissionBlocks { get; set; }
    }

    /// <summary>A link to one category.</summary>
    public class SecondaryNavigationCategoryLink : SecondaryNavigationItem
    {
        public string ApiUrl { get; set; }
        public string Url { get; set; }
    }

    /// <summary>A category with no sub categories, shown on its own row.</summary>
    public class SecondaryNavigationIndependentCategoryLink : SecondaryNavigationCategoryLink
    {
    }

    /// <summary>A category header that expands to its sub category links.</summary>
    public class SecondaryNavigationCategoryLinkGroup : SecondaryNavigationItem
    {
        public List<SecondaryNavigationCategoryLink> Links { get; set; } = new List<SecondaryNavigationCategoryLink>();
    }
}
