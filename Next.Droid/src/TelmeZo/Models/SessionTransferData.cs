namespace TelmeZo.Models
{
    /// <summary>
    /// Sent when the session moves to the web checkout or account: where its links lead back to
    /// in the app, and the analytics account to report under.
    /// </summary>
    public class SessionTransferData
    {
        public string HomeUrl { get; set; }
        public string ContinueShoppingUrl { get; set; }
        public string ShoppingBagUrl { get; set; }
        public string GAAccount { get; set; }
    }
}
