/*
 * Hub message with no payload; subscribers respond to its type alone.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class OrderTrackingMessage: ITinyMessage
    {
        public object Sender { get; }
    }
}
