namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// Asks to be emailed when an item comes back in stock.
    /// </summary>
    public class AddNotificationRequest
    {
        public string ItemNumber { get; set; }
        public string OptionNumber { get; set; }
        public string EmailAddress { get; set; }
    }
}
