using System.Collections.Generic;
using TelmeZo.Services.Interfaces;

namespace TelmeZo.Models.SBChairs
{
    /// <summary>
    /// One choice in an option section; Url loads the product with this choice made. Fabric
    /// choices carry their swatch groups.
    /// </summary>
    public class SBCItem : ISBCBaseItem
    {
        public string Title { get; set; }
        public bool Selected { get; set; }
        public string ImageFileName { get; set; }
        public string DeliveryDesc { get; set; }
        public string Url { get; set; }
        public List<SwatchGroup> SwatchGroups { get; set; }
    }
}
