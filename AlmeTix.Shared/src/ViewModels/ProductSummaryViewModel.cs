/*
 * Holds the bindable display state of a product summary as text labels, boolean flags and an
 * optional rating. Each value is stored in a private field and set through the base class's
 * SetProperty. The two commands are plain auto-properties that the owner assigns; nothing here
 * creates them or reacts to them. SetItemNumberLabel is the only logic.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;
using AlmeTix.Shared.ViewModels.Interfaces;

namespace AlmeTix.Shared.ViewModels
{
    public class ProductSummaryViewModel : BaseViewModel, IProductSummaryViewModel
    {
        private bool _hasPriceHistory;
        private string _saleLabel;
        private string _brandLabel;
        private string _titleLabel;
        private string _priceLabel;
        private string _wasPriceLabel;
        private string _itemNumberLabel;
        private string _ratingCount;
        private bool _reviewButton;
        private bool _isClearance;
        private bool _isDiscount;
        private bool _isBrandedMarkdownEvent;
        /// <summary>
        /// Nullable, so a summary can carry no rating at all, which is distinct from a rating of
        /// zero.
        /// </summary>
        private decimal? _rating;

        public ProductSummaryViewModel() : base() { }

        public bool HasPriceHistory
        {
            get { return _hasPriceHistory; }
            set
            {
                SetProperty(ref _hasPriceHistory, value);
            }
        }

        public string SaleLabel
        {
            get { return _saleLabel; }
            set
            {
                SetProperty(ref _saleLabel, value);
            }
        }

        public string BrandLabel
        {
            get { return _brandLabel; }
            set
            {
                SetProperty(ref _brandLabel, value);
            }
        }

        public string TitleLabel
        {
            get { return _titleLabel; }
            set
            {
                SetProperty(ref _titleLabel, value);
            }
        }

        public string PriceLabel
        {
            get { return _priceLabel; }
            set
            {
                SetProperty(ref _priceLabel, value);
            }
        }

        public string WasPriceLabel
        {
            get { return _wasPriceLabel; }
            set
            {
                SetProperty(ref _wasPriceLabel, value);
            }
        }

        public string ItemNumberLabel
        {
            get { return _itemNumberLabel; }
            set
            {
                SetProperty(ref _itemNumberLabel, value);
            }
        }

        public string RatingCount
        {
            get { return _ratingCount; }
            set
            {
                SetProperty(ref _ratingCount, value);
            }
        }

        public bool ReviewButton
        {
            get { return _reviewButton; }
            set
            {
                SetProperty(ref _reviewButton, value);
            }
        }

        public bool IsClearance
        {
            get { return _isClearance; }
            set
            {
                SetProperty(ref _isClearance, value);
            }
        }

        public bool IsDiscount
        {
            get { return _isDiscount; }
            set
            {
                SetProperty(ref _isDiscount, value);
            }
        }

        /// <summary>
        /// The public name differs from its backing field _isBrandedMarkdownEvent; both refer to
        /// the same flag.
        /// </summary>
        public bool IsBrandedMarkdown
        {
            get { return _isBrandedMarkdownEvent; }
            set
            {
                SetProperty(ref _isBrandedMarkdownEvent, value);
            }
        }

        public decimal? Rating
        {
            get { return _rating; }
            set
            {
                SetProperty(ref _rating, value);
            }
        }

        /// <summary>
        /// Returns ItemNumber unless it is null, in which case it returns Target. An empty string
        /// counts as present, so ("", "X") gives "" while (null, "X") gives "X". The result is only
        /// returned; ItemNumberLabel is not set here.
        /// </summary>
        public string SetItemNumberLabel(string ItemNumber, string Target)
        {
            return ItemNumber ?? Target;
        }

        /// <summary>
        /// Unlike the other properties, setting these commands does not go through SetProperty.
        /// </summary>
        public ICommand ShowReviewsCommand { get; set; }
        public ICommand ShowPriceHistoryCommand { get; set; }
    }
}
