/*
 * Signals that super zoom closed, recording the sender passed in.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages;

public class SuperZoomClosedMessage : ITinyMessage
{
    public SuperZoomClosedMessage(object sender)
    {
        Sender = sender;
    }

    public object Sender { get; }
}
