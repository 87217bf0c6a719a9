/*
 * Caches the views of a reviews summary header: the overall rating, the rating count, and for each
 * star level from five down to one a rating view, a progress bar and a count label. Besides the
 * lookups, the constructor styles the header container, title and count label once, so binding
 * code only has to fill in values. The two style applicators come from the Ioc container when the
 * holder is created.
 */
using Android.Graphics;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Helpers;
using Next.Droid.Platform.Controls;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;

namespace Next.Droid.Adapters.ProductPage {
    public class ReviewsSummaryHolder : RecyclerView.ViewHolder {
        /// <summary>
        /// Container for the whole average reviews header; it is styled as ReviewsHeader in the
        /// constructor.
        /// </summary>
        public RelativeLayout AverageCustomerReviewsContainer;
        public TextViewWithCustomFont AverageProductTitle;
        public TextViewWithCustomFont NumberOfRatingsTextView;
        public TextViewWithCustomFont AverageCustomerReviewsTitleTextView;
        /// <summary>
        /// OverallRatingView and OverallRatingStars are both assigned from the same summary rating
        /// bar id, so they reference one view.
        /// </summary>
        public RatingView OverallRatingView;
        /// <summary>
        /// One RatingView per star level; the ids end in the star count, from 5 for five stars down
        /// to 1.
        /// </summary>
        public RatingView FiveStarRatingView;
        public RatingView FourStarRatingView;
        public RatingView ThreeStarRatingView;
        public RatingView TwoStarRatingView;
        public RatingView OneStarRatingView;
        public RatingView OverallRatingStars;
        /// <summary>
        /// Per-level progress bars, paired with the rating views above by the same numeric id
        /// suffix.
        /// </summary>
        public ProgressBar FiveStarProgressBar;
        public ProgressBar FourStarProgressBar;
        public ProgressBar ThreeStarProgressBar;
        public ProgressBar TwoStarProgressBar;
        public ProgressBar OneStarProgressBar;
        /// <summary>
        /// Count labels per star level, matched by the spelled-out number in their ids.
        /// </summary>
        public TextViewWithCustomFont NumberOfFiveStarRatingsTextView;
        public TextViewWithCustomFont NumberOfFourStarRatingsTextView;
        public TextViewWithCustomFont NumberOfThreeStarRatingsTextView;
        public TextViewWithCustomFont NumberOfTwoStarRatingsTextView;
        public TextViewWithCustomFont NumberOfOneStarRatingsTextView;

        /// <summary>
        /// Instance field initializers run before the base constructor, so both services are
        /// resolved first. GetRequiredService throws if either one is unregistered.
        /// </summary>
        private readonly IAndroidLabelStyleApplicator _androidLabelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IAndroidViewStyleApplicator _androidViewStyleApplicator = Ioc.Default.GetRequiredService<IAndroidViewStyleApplicator>();

        public ReviewsSummaryHolder(Android.Views.View v) : base(v) {
            AverageCustomerReviewsContainer = v.FindViewById<RelativeLayout>(lt.next.productpage.Resource.Id.AverageCustomerRatingsLayout);
            // The constructor only locates and styles views and sets no values, so every text and
            // rating keeps its layout default until it is bound.
            AverageProductTitle = v.FindViewById<TextViewWithCustomFont>(lt.next.productpage.Resource.Id.AverageProductTitle);
            FiveStarRatingView = v.FindViewById<RatingView>(lt.next.productpage.Resource.Id.ReviewRatingView5);
            FourStarRatingView = v.FindViewById<RatingView>(lt.next.productpage.Resource.Id.ReviewRatingView4);
            ThreeStarRatingView = v.FindViewById<RatingView>(lt.next.productpage.Resource.Id.ReviewRatingView3);
            TwoStarRatingView = v.FindViewById<RatingView>(lt.next.productpage.Resource.Id.ReviewRatingView2);
            OneStarRatingView = v.FindViewById<RatingView>(lt.next.productpage.Resource.Id.ReviewRatingView1);
            OverallRatingStars = v.FindViewById<RatingView>(lt.next.productpage.Resource.Id.ProductReviewSummaryRatingbar);
            NumberOfRatingsTextView = v.FindViewById<TextViewWithCustomFont>(lt.next.productpage.Resource.Id.ProductReviewsCountText);
            AverageCustomerReviewsTitleTextView = v.FindViewById<TextViewWithCustomFont>(lt.next.productpage.Resource.Id.AverageCustomerRatingsTitle);
            OverallRatingView = v.FindViewById<RatingView>(lt.next.productpage.Resource.Id.ProductReviewSummaryRatingbar);
            FiveStarProgressBar = v.FindViewById<ProgressBar>(lt.next.productpage.Resource.Id.ProductReviewCustomProgressBar5);
            FourStarProgressBar = v.FindViewById<ProgressBar>(lt.next.productpage.Resource.Id.ProductReviewCustomProgressBar4);
            ThreeStarProgressBar = v.FindViewById<ProgressBar>(lt.next.productpage.Resource.Id.ProductReviewCustomProgressBar3);
            TwoStarProgressBar = v.FindViewById<ProgressBar>(lt.next.productpage.Resource.Id.ProductReviewCustomProgressBar2);
            OneStarProgressBar = v.FindViewById<ProgressBar>(lt.next.productpage.Resource.Id.ProductReviewCustomProgressBar1);
            NumberOfFiveStarRatingsTextView = v.FindViewById<TextViewWithCustomFont>(lt.next.productpage.Resource.Id.number_of_five_stars_ratings_tv);
            NumberOfFourStarRatingsTextView = v.FindViewById<TextViewWithCustomFont>(lt.next.productpage.Resource.Id.number_of_four_stars_ratings_tv);
            NumberOfThreeStarRatingsTextView = v.FindViewById<TextViewWithCustomFont>(lt.next.productpage.Resource.Id.number_of_three_stars_ratings_tv);
            NumberOfTwoStarRatingsTextView = v.FindViewById<TextViewWithCustomFont>(lt.next.productpage.Resource.Id.number_of_two_stars_ratings_tv);
            NumberOfOneStarRatingsTextView = v.FindViewById<TextViewWithCustomFont>(lt.next.productpage.Resource.Id.number_of_one_stars_ratings_tv);

            // Translate is called before styling. Styles go only to the title, the count label and
            // the container; the per-star rows keep their layout styling.
            AverageCustomerReviewsTitleTextView.Translate();
            _androidViewStyleApplicator.ApplyStyle(AverageCustomerReviewsContainer, "ReviewsHeader");
            _androidLabelStyleApplicator.ApplyStyle(AverageCustomerReviewsTitleTextView, "ReviewsAverageReviewsLabel");
            _androidLabelStyleApplicator.ApplyStyle(NumberOfRatingsTextView, "ReviewsRatingCountLabel");
        }
    }
}
