using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A fit or range of a product page style (e.g. petite, tall) with its colourways.
    /// </summary>
    public class SubStyle
    {
        public string Fit { get; set; }
        public string Range { get; set; }
        public IReadOnlyList<CustomColor> Colours { get; set; }
        public IList<PriceHistory> PriceHistory { get; set; }
    }
}
