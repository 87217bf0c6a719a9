using System.Collections.Generic;

namespace AlmeTix.Shared.CmsContent.Models
{
    /// <summary>
    /// The body of a CMS page: its items.
    /// </summary>
    public class CmsBody
    {
        public List<CmsItem> Items { get; set; } = new List<CmsItem>();
    }
}
