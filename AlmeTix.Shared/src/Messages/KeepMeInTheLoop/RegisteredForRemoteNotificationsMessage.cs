/*
 * Payload-free signal that registration for remote notifications has taken place.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages.KeepMeInTheLoop;

public class RegisteredForRemoteNotificationsMessage : ITinyMessage
{
    public object Sender { get; }
}
