/*
 * Lets list items ask their host to load more items or apply a quick filter, and read its initial
 * URL and API URL.
 */
using System.Threading.Tasks;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Plp.Item;

namespace AlmeTix.Shared.Plp
{
    public interface IPlpHostListener
    {
        Task LoadMoreItems();
        string InitialApiUrl { get; }

        string InitialUrl { get; }
        Task QuickFilterSelected(QuickFilter filter, bool shouldShowQuickFilterImage);
    }
}
