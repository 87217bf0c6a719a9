using TinyMessenger;

namespace AlmeTix.Shared.SaleEvent
{
    /// <summary>
    /// The sale event started, ended or changed state; views showing event content refresh.
    /// </summary>
    public class SaleEventStatusChangedMessage : ITinyMessage
    {
        public SaleEventStatusChangedMessage(object sender = null)
        {
            Sender = sender;
        }

        public object Sender { get; }
    }
}
