/*
 * Payload-free signal about sale-event checkout; Sender stays null.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages;

public class SaleEventCheckoutMessage : ITinyMessage
{
    public object Sender { get; }
}
