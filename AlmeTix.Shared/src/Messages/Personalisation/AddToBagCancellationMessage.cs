/*
 * Signals that an add-to-bag was cancelled, recording the sender passed in.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages.Personalisation;

public class AddToBagCancellationMessage : ITinyMessage
{
    public AddToBagCancellationMessage(object sender)
    {
        Sender = sender;
    }

    public object Sender { get; }
}
