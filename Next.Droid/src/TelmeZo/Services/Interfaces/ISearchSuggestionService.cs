using System.Threading.Tasks;

namespace TelmeZo.Services.Interfaces
{
    /// <summary>
    /// Suggestions for a partly typed search keyword.
    /// </summary>
    public interface ISearchSuggestionService
    {
        void ResetService();

        Task<SearchSuggestionsResponse> GetSearchSuggestions(string keyword);
    }
}
