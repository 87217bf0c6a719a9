using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    /// <summary>
    /// Hub message with no payload; its arrival alone is the signal.
    /// </summary>
    public class HomePageAppearedMessage: ITinyMessage
    {
        public object Sender { get; }
    }
}
