/*
 * Declares CMS URL builders and a drag-and-drop link decoder. By default, category URLs use
 * SearchType.Category and treat the URL as coming from the API.
 */
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Services.CmsUrl
{
    public interface ICmsUrlProvider
    {
        string GetCMSCategoryUrl(string url, SearchType searchType = SearchType.Category, bool urlNotFromApi = false);

        string GetCMSStorefront(string url);

        string DecodeDragAndDropLink(string url);
    }
}
