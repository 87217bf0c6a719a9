/*
 * Gets a sizing guide result for an item number asynchronously, and can reset.
 */
using System.Threading.Tasks;
using AlmeTix.Shared.Epm.SizingGuide.Models;

namespace AlmeTix.Shared.Epm.SizingGuide
{
    public interface ISizingGuideService
    {
        Task<SizingGuideResult> GetSizingGuideResultAsync(string itemNumber);
        void ResetService();
    }
}
