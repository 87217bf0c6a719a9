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
    }
}
