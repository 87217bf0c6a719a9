using TinyMessenger;
using AlmeTix.Shared.Enumerations;

namespace TelmeZo.Messages
{
    /// <summary>
    /// Carries the API URL to open. SearchType is None unless one is given.
    /// </summary>
    public class SaleClearanceCategorySelectedMessage : ITinyMessage
    {
        public object Sender { get; private set; }
        public string ApiUrl { get; private set; }
        public SearchType SearchType { get; private set; } = SearchType.None;
        public SaleClearanceCategorySelectedMessage(string apiUrl, SearchType searchType = SearchType.None)
        {
            ApiUrl = apiUrl;
            SearchType = searchType;
        }
    }
}
