/*
 * Single asynchronous callback, TranslatePageToAsync, for a size selector page listener.
 */
using System.Threading.Tasks;

namespace AlmeTix.Shared.SizeSelector
{
    public interface ISizeSelectorPageListener
    {
        Task TranslatePageToAsync();
    }
}
