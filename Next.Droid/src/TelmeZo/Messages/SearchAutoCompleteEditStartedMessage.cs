/*
 * Carries the sender and the search text, both fixed in the constructor and read-only from
 * outside.
 */
using TinyMessenger;

namespace TelmeZo.Messages
{
    public class SearchAutoCompleteEditStartedMessage: ITinyMessage
    {
        public SearchAutoCompleteEditStartedMessage(object sender, string text)
        {
            Sender = sender;
            SearchText = text;
        }

        public object Sender { get; private set; }

        public string SearchText { get; private set; }
    }
}
