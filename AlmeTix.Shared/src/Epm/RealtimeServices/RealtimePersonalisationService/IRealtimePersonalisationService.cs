/*
 * Retrieves a MasId asynchronously with no return value, and offers a reset.
 */
using System.Threading.Tasks;

namespace AlmeTix.Shared.Epm.RealtimeServices.RealtimePersonalisationService
{
    public interface IRealtimePersonalisationService
    {
        Task RetrieveMasIdAsync();
        void ResetService();
    }
}
