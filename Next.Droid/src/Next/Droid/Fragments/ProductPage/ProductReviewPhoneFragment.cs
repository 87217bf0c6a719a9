/*
 * Phone review screen that lists product reviews in a RecyclerView. The adapter is created in
 * OnCreate from the view model, and OnCreateView stores the root view in v and calls
 * BuildRecycler, so the adapter and v must both exist before the recycler is set up. BuildRecycler
 * leaves the screen through OnBackPressed when the review response or its rating distribution is
 * missing. OnStart sets the translated toolbar title and shows the home button.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Adapters.ProductPage;
using Next.Droid.Platform.Controls;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;

namespace Next.Droid.Fragments.ProductPage
{
    public class ProductReviewPhoneFragment : ProductReviewBaseFragment
    {
        protected AlertDialog.Builder SortingDialogBuilder;
        protected AlertDialog SortingDialog;
        public TextView SelectOptionButton;
        public TextView AverageProductTitle;
        public int SortingOption;
        public string selectedOption;
        public ImageView CloseButton;
        public string ProductDescription;
        /// <summary>
        /// Three sort labels, indices 0 to 2.
        /// </summary>
        public string[] sortByListString = new string[] { "Most Recent", "Lowest Score", "Highest Score" };

        protected override int LayoutResource => Resource.Layout.ProductReview;
        public NextLoadingSpinnerViewGrey ProductReviewPhoneLoadingSpinnerView { get; set; }
        public View Header { get; set; }
        private ProductPageReviewAdapter ReviewsList;
        private readonly ITranslationProvider _translationProvider;
        /// <summary>
        /// Translated on each read through the provider with the key "Reviews".
        /// </summary>
        public override string Title => _translationProvider.Translate("Reviews");

        /// <summary>
        /// The parameterless constructor lets the system create the fragment again on restore.
        /// </summary>
        public ProductReviewPhoneFragment()
            : this(Ioc.Default.GetRequiredService<ITranslationProvider>())
        {
        }

        /// <summary>
        /// Sets the slide-in-from-bottom and slide-out-to-bottom animations and keeps the
        /// translation provider for Title.
        /// </summary>
        public ProductReviewPhoneFragment(ITranslationProvider translationProvider)
        {
            this.AnimationResource = Resource.Animation.enter_from_bottom;
            this.ExitAnimationResource = Resource.Animation.exit_to_bottom;
            this._translationProvider = translationProvider;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Built here so it exists before OnCreateView calls BuildRecycler.
            this.ReviewsList = new ProductPageReviewAdapter(this.ViewModel);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Stored in v before BuildRecycler, which looks up the recycler in it.
            this.v = base.OnCreateView(inflater, container, savedInstanceState);

            this.BuildRecycler();

            ToolbarController.ToggleToolbarScrolling(true);

            return this.v;
        }

        public override void OnStart()
        {
            base.OnStart();

            // Done in OnStart so the title is set again each time the fragment becomes visible.
            this.ToolbarController?.SetToolbarTitle(this.Title, false);
            this.ToolbarController?.UpdateDisplayHomeVisibility(true);
        }

        public void BuildRecycler(string SortingMethod = "Normal")
        {
            if (this.ViewModel?.RevResponse != null)
            {
                var ReviewsLayout = v.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.ReviewsRecyclerView);
                // A vertical linear list, one review per row.
                AndroidX.RecyclerView.Widget.RecyclerView.LayoutManager mLayoutManager = new AndroidX.RecyclerView.Widget.LinearLayoutManager(this.Context);
                ReviewsLayout.SetLayoutManager(mLayoutManager);

                // A response without a rating distribution counts as unusable, so no adapter is
                // attached and the screen is closed.
                if (this.ViewModel?.RevResponse?.ReviewItem?.ReviewStatistics?.RatingDistribution != null)
                {
                    ReviewsLayout.SetAdapter(this.ReviewsList);
                }
                else
                {
                    // Closes the screen through the activity's back handling instead of showing an
                    // empty list.
                    this.Activity.OnBackPressed();
                }

            }
            else
            {
                this.Activity.OnBackPressed();
            }
        }
    }
}
