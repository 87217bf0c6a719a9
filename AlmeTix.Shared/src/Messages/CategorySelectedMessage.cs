/*
 * Carries a category or department selection over the TinyMessenger hub. The selection is
 * identified by an API URL and may also carry a page URL, canonical URL, department, category and
 * search type. The overloads differ only in which of these values they accept. SearchType defaults
 * to Category wherever it has a default, and only the first overload can set FromBranch.
 */
using TinyMessenger;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Messages
{
    /// <summary>
    /// All properties are fixed at construction, and fields an overload doesn't take stay null or
    /// default. For example, TargetTab keeps default(ValvaVexTab) unless the last overload is
    /// used.
    /// </summary>
    public class CategorySelectedMessage : ITinyMessage
    {
        public object Sender { get; }
        public string ApiUrl { get; }
        public string Url { get; }
        public string CanonicalUrl { get; }
        public Department DepartmentCategory { get; }
        public Category SelectedCategory { get; }
        public SearchType SearchType { get; }
        public bool FromBranch { get; }
        public ValvaVexTab TargetTab { get; }

        /// <summary>
        /// The only overload that sets FromBranch; DepartmentCategory, Url and CanonicalUrl stay
        /// null.
        /// </summary>
        public CategorySelectedMessage(string apiUrl, SearchType searchType = SearchType.Category, bool fromBranch = false)
        {
            ApiUrl = apiUrl;
            SearchType = searchType;
            FromBranch = fromBranch;
        }

        /// <summary>
        /// Leaves Url and SelectedCategory null.
        /// </summary>
        public CategorySelectedMessage(string apiUrl, Department departmentCategory, SearchType searchType = SearchType.Category, string canonicalUrl = null)
        {
            ApiUrl = apiUrl;
            DepartmentCategory = departmentCategory;
            SearchType = searchType;
            CanonicalUrl = canonicalUrl;
        }
            
        /// <summary>
        /// Takes the selected category in fifth place, so a canonical URL has to go sixth or be
        /// passed as a named argument.
        /// </summary>
        public CategorySelectedMessage(string apiUrl, string url, Department departmentCategory,SearchType searchType=SearchType.Category, Category selectedCategory = null, string canonicalUrl = null)
        {
            ApiUrl = apiUrl;
            Url = url;
            DepartmentCategory = departmentCategory;
            SearchType = searchType;
            SelectedCategory = selectedCategory;
            CanonicalUrl = canonicalUrl;
        }

        /// <summary>
        /// Takes the canonical URL in fifth place; shorter calls go to the overload above.
        /// </summary>
        public CategorySelectedMessage(string apiUrl, string url, Department departmentCategory,SearchType searchType, string canonicalUrl)
        {
            ApiUrl = apiUrl;
            Url = url;
            DepartmentCategory = departmentCategory;
            SearchType = searchType;
            SelectedCategory = null;
            CanonicalUrl = canonicalUrl;
        }

        /// <summary>
        /// The only overload that sets TargetTab. Its fourth parameter is a ValvaVexTab, so a call
        /// that passes a ValvaVexTab value there binds here and not to the SearchType overloads.
        /// </summary>
        public CategorySelectedMessage(string apiUrl, string url, Department departmentCategory, ValvaVexTab targetTab, SearchType searchType=SearchType.Category, string canonicalUrl = null)
        {
            ApiUrl = apiUrl;
            Url = url;
            DepartmentCategory = departmentCategory;
            SearchType = searchType;
            SelectedCategory = null;
            TargetTab = targetTab;
            CanonicalUrl = canonicalUrl;
        }
    }
}
