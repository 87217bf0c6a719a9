/*
 * Hub message carrying a search keyword with an optional filter, a search type that defaults to
 * Keyword, and an IsSuggestion flag that defaults to false. All values are fixed at construction.
 */
using TinyMessenger;

using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Messages
{
    public class PerformKeywordSearchMessage: ITinyMessage
    {
        public object Sender { get; }

        public string Keyword { get; }
        public string Filter { get; }
        public SearchType SearchType { get; }
        public bool IsSuggestion { get; }

        public PerformKeywordSearchMessage(string keyword, string filter = null, SearchType searchType = SearchType.Keyword, bool isSuggestion = false)
        {
            Keyword = keyword;
            Filter = filter;
            SearchType = searchType;
            IsSuggestion = isSuggestion;
        }
    }
}
