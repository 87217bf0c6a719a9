/*
 * Hub message with no payload; its type alone is the signal.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class OnboardingMessage : ITinyMessage
    {
        public object Sender { get; }
    }
}
