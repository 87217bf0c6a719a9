namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// The stock state of a size option: Status ("InStock", "SoldOut"...) and the text shown for it.
    /// </summary>
    public class Stock
    {
        public string Status { get; set; }
        public string Text { get; set; }
    }
}
