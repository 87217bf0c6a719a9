/*
 * Carries the sender and the query text, which is stored as SearchQuery. Both are set once in the
 * constructor and cannot be changed from outside.
 */
using TinyMessenger;

namespace TelmeZo.Messages
{
    public class SearchAutoCompleteTextChangedMessage: ITinyMessage
    {
        public SearchAutoCompleteTextChangedMessage(object sender, string searchText)
        {
            this.Sender = sender;
            SearchQuery = searchText;
        }

        public object Sender { get; private set; }

        public string SearchQuery { get; private set; }
    }
}
