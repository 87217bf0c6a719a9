using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A catalogue item as the catalogue API returns it: its size options.
    /// </summary>
    public class ItemResponse
    {
        public ItemOptionInfo ItemOptionInfo { get; set; }
    }

    /// <summary>
    /// An item's size options and the one chosen.
    /// </summary>
    public class ItemOptionInfo
    {
        public string ItemNumber { get; set; }
        public bool IsComingSoon { get; set; }
        public List<ItemInfoOption> Options { get; set; } = new List<ItemInfoOption>();
        public ItemInfoOption SelectedOption { get; set; }
    }
}
