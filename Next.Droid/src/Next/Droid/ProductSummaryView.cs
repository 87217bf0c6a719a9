using System.ComponentModel;
using Android.Content;
using Android.Views;
using Android.Widget;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Views;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;

namespace Next.Droid
{
    /// <summary>
    /// The product page's summary: brand, title, price (the was price beside a reduced one),
    /// item number, rating and the price history link, kept in step with its view
    /// model. Tapping the rating shows the reviews.
    /// </summary>
    public class ProductSummaryView : BaseProductSummaryView
    {
        private TextView _brand, _title, _price, _wasPrice, _itemNumber, _ratingCount, _priceHistory;
        private RatingView _rating;

        public ProductSummaryView(Context context, ITranslationProvider translationProvider, IClientSession clientSession, IAndroidLabelStyleApplicator labelApplicator,
            IControlStyleProvider controlStyleProvider, IStringFormatProvider stringFormatProvider)
            : base(context, translationProvider, clientSession, labelApplicator, controlStyleProvider, stringFormatProvider)
        {
            _brand = FindViewById<TextView>(Resource.Id.productSummaryBrand);
            _title = FindViewById<TextView>(Resource.Id.productSummaryTitle);
            _price = FindViewById<TextView>(Resource.Id.productSummaryPrice);
            _wasPrice = FindViewById<TextView>(Resource.Id.productSummaryWasPrice);
            _itemNumber = FindViewById<TextView>(Resource.Id.productSummaryItemNumber);
            _rating = FindViewById<RatingView>(Resource.Id.productSummaryRating);
            _ratingCount = FindViewById<TextView>(Resource.Id.productSummaryRatingCount);
            _priceHistory = FindViewById<TextView>(Resource.Id.productSummaryPriceHistory);
            _priceHistory.Text = translationProvider.Translate("Price History");
            _ratingCount.Click += (s, e) => ViewModel?.ShowReviewsCommand?.Execute(null);
            _priceHistory.Click += (s, e) => ViewModel?.ShowPriceHistoryCommand?.Execute(null);
        }

        protected override int LayoutResource => Resource.Layout.view_product_summary;

        public override void Initialize()
        {
            Update();
        }

        protected override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Update();
        }

        private void Update()
        {
            _brand.Text = ViewModel.BrandLabel;
            _title.Text = ViewModel.TitleLabel;
            _price.Text = ViewModel.PriceLabel;
            // The was price shows only beside a reduced price.
            var reduced = ViewModel.IsDiscount || ViewModel.IsBrandedMarkdown || ViewModel.IsClearance;
            _wasPrice.Text = ViewModel.WasPriceLabel;
            _wasPrice.Visibility = reduced && !string.IsNullOrEmpty(ViewModel.WasPriceLabel) ? ViewStates.Visible : ViewStates.Gone;
            _itemNumber.Text = ViewModel.ItemNumberLabel;
            _rating.Rating = ViewModel.Rating;
            _ratingCount.Text = ViewModel.RatingCount;
            _ratingCount.Visibility = ViewModel.Rating > 0 ? ViewStates.Visible : ViewStates.Gone;
            _priceHistory.Visibility = ViewModel.HasPriceHistory ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
