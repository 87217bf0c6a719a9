namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A favourite the customer opened: its item code, the style's lead item and whether it was
    /// chosen from a "style with" list.
    /// </summary>
    public class Favourite
    {
        public string ItemCode { get; set; }
        public string LeadItemCode { get; set; }
        public bool IsStyleWith { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The price as the catalogue gives it: one amount or a range "from-to".
        /// </summary>
        public string Cost { get; set; }
        public string Fit { get; set; }
        public string CustomColorName { get; set; }
        public System.DateTime CreatedDateTime { get; set; } = System.DateTime.Now;

        /// <summary>
        /// The amount to sort by: a range's lower bound, "0" when there is no price.
        /// </summary>
        public string GetRawCost() => (Cost ?? "0").Split('-')[0].Trim();
    }
}
