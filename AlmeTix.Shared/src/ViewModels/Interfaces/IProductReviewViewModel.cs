using System.Threading.Tasks;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.ViewModels.Interfaces
{
    /// <summary>
    /// The reviews page of a product.
    /// </summary>
    public interface IProductReviewViewModel : IBaseViewModel
    {
        string PageTitle { get; }

        ReviewResponse RevResponse { get; set; }

        /// <summary>
        /// Loads the page of reviews for ProductId, SortBy and PageNumber.
        /// </summary>
        Task GetReview();
    }
}
