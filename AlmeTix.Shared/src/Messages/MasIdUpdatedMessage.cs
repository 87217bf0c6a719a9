/*
 * Hub message carrying a new MasId value, fixed at construction.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class MasIdUpdatedMessage: ITinyMessage
    {
        public object Sender { get; }
        public string MasId { get; }

        public MasIdUpdatedMessage(string masId)
        {
            MasId = masId;
        }
    }
}
