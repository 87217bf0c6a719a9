/*
 * Abstract base for the product review screens. It declares references to the rating summary
 * views, such as one progress bar, star image and count text per star level from five down to one,
 * plus the sort spinner, review list and adapter, for subclasses to fill in. OnCreateView lets the
 * view-model base build the view and then hides the primary navigation.
 */
using Android.Views;
using Android.Widget;
using Next.Droid.Adapters.ProductPage;
using AlmeTix.Shared.ViewModels;

namespace Next.Droid.Fragments.ProductPage
{
    public abstract class ProductReviewBaseFragment : BaseViewModelFragment<ProductReviewViewModel>
    {
        /// <summary>
        /// Root view slot for subclasses; the phone fragment stores its inflated view here and
        /// later searches it for the recycler.
        /// </summary>
        protected View v;
        public ProductReviewAdapter ReviewAdapter;
        /// <summary>
        /// Getter-only property with no initializer, so it is 0 unless a subclass overrides it with
        /// a real layout.
        /// </summary>
        protected override int LayoutResource { get; }
        public TextView AverageCustomerReviewsTitleTextView { get; set; }
        public Spinner SortBySpinner { get; set; }
        public ListView ReviewListView { get; set; }
        public ProgressBar FiveStarProgressBar { get; set; }
        public ProgressBar FourStarProgressBar { get; set; }
        public ProgressBar ThreeStarProgressBar { get; set; }
        public ProgressBar TwoStarProgressBar { get; set; }
        public ProgressBar OneStarProgressBar { get; set; }
        public TextView ReviewItemNameTextView { get; set; }
        public TextView NumberOfRatingsTextView { get; set; }
        public ImageView OverallRatingImageView { get; set; }
        public ImageView FiveStarRatingImageView { get; set; }
        public ImageView FourStarRatingImageView { get; set; }
        public ImageView ThreeStarRatingImageView { get; set; }
        public ImageView TwoStarRatingImageView { get; set; }
        public ImageView OneStarRatingImageView { get; set; }
        public TextView NumberOfFiveStarRatingsTextView { get; set; }
        public TextView NumberOfFourStarRatingsTextView { get; set; }
        public TextView NumberOfThreeStarRatingsTextView { get; set; }
        public TextView NumberOfTwoStarRatingsTextView { get; set; }
        public TextView NumberOfOneStarRatingsTextView { get; set; }
        /// <summary>
        /// Asks the base class to reattach this fragment when the device rotates.
        /// </summary>
        public override bool ShouldReattachOnRotate => true;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // Set after the base has built the view, so review screens show without the primary
            // navigation.
            this.HidePrimaryNavigation = true;

            return view;
        }
    }
}
