using System.Threading.Tasks;

namespace AlmeTix.Shared.AppReviewService
{
    /// <summary>
    /// Asks the user to review the app in the store, either because they chose to rate it
    /// (isInitiatedByUser) or because the app decided it is a good moment.
    /// </summary>
    public interface IAppReviewService
    {
        Task RequestReviewAsync(bool isInitiatedByUser);
    }
}
