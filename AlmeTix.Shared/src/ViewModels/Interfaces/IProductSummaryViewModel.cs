/*
 * Bindable product summary state: brand, title, price, was-price and item number labels, a
 * nullable rating and its count, markdown, clearance and discount flags, plus commands for showing
 * reviews and price history.
 */
using System.Windows.Input;

namespace AlmeTix.Shared.ViewModels.Interfaces
{
    public interface IProductSummaryViewModel : IBaseViewModel
    {
        bool HasPriceHistory { get; set; }
        string BrandLabel { get; set; }
        string TitleLabel { get; set; }
        string PriceLabel { get; set; }
        string WasPriceLabel { get; set; }
        string ItemNumberLabel { get; set; }
        string RatingCount { get; set; }
        decimal? Rating { get; set; }
        bool IsBrandedMarkdown { get; set; }

        bool IsClearance { get; set; }
        bool IsDiscount { get; set; }

        ICommand ShowReviewsCommand { get; set; }
        ICommand ShowPriceHistoryCommand { get; set; }
    }
}
