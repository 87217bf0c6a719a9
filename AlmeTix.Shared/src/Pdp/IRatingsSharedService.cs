/*
 * Exposes a settable review response with a nullable average rating and review count, a
 * show-ratings flag, a command for showing reviews and an asynchronous InitAsync.
 */
using AlmeTix.Shared.Models;
using System.Threading.Tasks;
using System.Windows.Input;
using System.ComponentModel;

namespace AlmeTix.Shared.Pdp
{
    public interface IRatingsSharedService : INotifyPropertyChanged
    {
        ReviewResponse ReviewResponse { get; set; }
        decimal? AverageOverallRating { get; }
        bool ShouldShowRatings { get; }
        int? TotalReviewCount { get; }

        ICommand ShowReviewsCommand { get; }

        Task InitAsync();
    }

}
