/*
 * Fetches content and reviews; CompleteColorAsync returns a bare Task, so any result lands outside
 * its return value.
 */
using System.Threading.Tasks;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Epm
{
    public interface IEpmProductService
    {
        Task<Content> GetContentFromItemCodeAsync(string itemCode);
        Task CompleteColorAsync(CustomColor colorToComplete);
        Task<ReviewResponse> GetReviewsAsync(string productId);
        void ResetService();
    }
}
