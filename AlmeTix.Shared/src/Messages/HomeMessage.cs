/*
 * Hub message with no payload; subscribers act on its type alone.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class HomeMessage : ITinyMessage
    {
        public object Sender { get; }
    }
}
