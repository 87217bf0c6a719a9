/*
 * Displays a product's reviews as text. OnCreateView finds the reviews layout and text view in the
 * inflated layout, and OnStart watches the view model's "Content" property, copying the externally
 * set Reviews string into the text view when it fires.
 */
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Next.Droid.Fragments;

namespace Next.Droid.Fragments.ProductPage
{
    public class ProductReviewsFragment : ProductPageBaseFragment
    {
        public LinearLayout ReviewsLayout { get; set; }
        public TextView ReviewsText { get; set; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        protected override int LayoutResource => Resource.Layout.ProductReviews;

        public string Reviews { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // Both lookups depend on these ids being present in the ProductReviews layout.
            this.ReviewsLayout = view.FindViewById<LinearLayout>(Resource.Id.ReviewsLayout);
            this.ReviewsText = view.FindViewById<TextView>(Resource.Id.ReviewsText);

            return view;
        }

        public override void OnStart()
        {
            base.OnStart();

            // The text comes from Reviews, not from the view model, so Reviews must be set before
            // Content changes.
            this.ViewModel
                .WatchProperty("Content", () => this.ReviewsText.Text = this.Reviews);
        }
    }
}
