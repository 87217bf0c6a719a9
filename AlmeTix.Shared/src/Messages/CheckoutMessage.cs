/*
 * Hub message with no payload; its type alone is the signal.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class CheckoutMessage: ITinyMessage
    {
        public object Sender { get; }
    }
}
