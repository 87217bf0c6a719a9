/*
 * Hub message carrying the new connectivity state, fixed at construction, for subscribers that
 * react to connection changes.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class ConnectionChangedMessage : ITinyMessage
    {
        public object Sender { get; }

        public bool IsConnected { get; }

        public ConnectionChangedMessage(bool isConnected)
        {
            IsConnected = isConnected;
        }
    }
}
