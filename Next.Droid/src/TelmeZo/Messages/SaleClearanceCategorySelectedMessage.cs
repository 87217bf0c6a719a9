using TinyMessenger;
using AlmeTix.Shared.Enumerations;

namespace TelmeZo.Messages
{
    /// <summary>
    /// Carries the API URL to open. SearchType is Undefined unless one is given.
    /// </summary>
    public class SaleClearanceCategorySelectedMessage : ITinyMessage
    {
        public object Sender { get; private set; }
        public string ApiUrl { get; private set; }
        public SearchType SearchType { get; private set; } = SearchType.Undefined;
        public SaleClearanceCategorySelectedMessage(string apiUrl, SearchType searchType = SearchType.Undefined)
        {
            ApiUrl = apiUrl;
            SearchType = searchType;
        }
    }
}
