using TinyMessenger;

namespace TelmeZo.Messages
{
    /// <summary>
    /// Request to reload page for BrariTra PIN Authentication
    /// </summary>
    public class ReloadBannerMessage : ITinyMessage
    {
        /// <summary>
        /// Signal with no data. Sender can be set.
        /// </summary>
        public object Sender { get; set; }
        public ReloadBannerMessage()
        {
        }
    }
}
