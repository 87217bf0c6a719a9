/*
 * Loads the mega navigation asynchronously and offers a synchronous reset.
 */
using System.Threading.Tasks;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Epm
{
    public interface IEpmNavigationService
    {
        Task<Navigation> GetMegaNavigationAsync();
        void ResetService();
    }
}
