/*
 * Hub message with no payload whose Sender is the object passed to the constructor.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class ContentChurnDetectedMessage: ITinyMessage
    {
        public object Sender { get; }
        public ContentChurnDetectedMessage(object sender)
        {
            Sender = sender;
        }
    }
}
