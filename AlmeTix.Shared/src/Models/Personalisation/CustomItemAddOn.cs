namespace AlmeTix.Shared.Models.PersonalisedItems
{
    /// <summary>
    /// An add-on bought with a personalised item (a card, gift wrap...), sent to analytics as its own line.
    /// </summary>
    public class CustomItemAddOn
    {
        public string AddonType { get; set; }
        public string AddonItemNumber { get; set; }
        public int AddonQuantity { get; set; }
        public decimal AddonPrice { get; set; }
    }
}
