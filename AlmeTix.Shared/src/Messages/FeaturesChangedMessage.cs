/*
 * Hub message with no payload; its arrival alone signals that features changed.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class FeaturesChangedMessage: ITinyMessage
    {
        public object Sender { get; }
    }
}
