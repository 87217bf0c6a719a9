using System.Threading.Tasks;

namespace AlmeTix.Shared.StoreReview
{
    /// <summary>
    /// Handles request for an in-app rating prompt.
    /// </summary>
    public interface IStoreReview
    {
        /// <summary>
        /// Both store methods take the app's store identifier.
        /// </summary>
        void OpenStoreListing(string appId);

        void OpenStoreReviewPage(string appId);

        /// <summary>
        /// Passing true requests the review prompt in test mode.
        /// </summary>
        Task RequestReview(bool testMode);
    }

}
