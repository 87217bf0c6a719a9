using System.Collections.Generic;

namespace AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels
{
    /// <summary>
    /// The summary of a product the EPM API gives for an item code: its brand, department and
    /// colourways. A product list loads them for its search items (SearchItem.ProductSummary).
    /// </summary>
    public class ProductSummary
    {
        public string ItemNumber { get; set; }
        public string Brand { get; set; }
        public string Department { get; set; }
        public List<Colourway> Colourways { get; set; } = new List<Colourway>();
    }
}
