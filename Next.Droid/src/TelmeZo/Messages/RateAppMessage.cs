using TinyMessenger;

namespace TelmeZo.Messages
{
    /// <summary>
    /// Sender is never set. IsInitiatedByUser defaults to false.
    /// </summary>
    public class RateAppMessage : ITinyMessage
    {
        public object Sender { get; private set; }

        /// <summary>
        /// Sometime if user wants to rate the app message would came from settings
        /// which should be considered as user initiated message  
        /// </summary>
        public bool IsInitiatedByUser { get; set; }
    }
}
