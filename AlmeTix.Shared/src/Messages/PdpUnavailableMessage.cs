/*
 * Hub message with no payload; its arrival alone is the signal.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class PdpUnavailableMessage : ITinyMessage
    {
        public object Sender { get; }
    }
}
