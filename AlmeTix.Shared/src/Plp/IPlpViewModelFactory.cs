using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// A factory for creating plp view models
    /// </summary>
    public interface IPlpViewModelFactory
    {
        /// <summary>
        /// Creates a plp view model.
        /// </summary>
        /// <param name="searchType">Type of the search.</param>
        /// <param name="shouldShowColorChips">if set to <c>true</c> [should show color chips].</param>
        /// <returns>An Plp view model to represent a plp search result</returns>
        IPlpViewModel Create(SearchType searchType, bool shouldShowColorChips);
    }
}
