/*
 * Supplies product reviews to a list view through BaseAdapter. For each review it fills one reused
 * row layout with a numbered title, date, text, recommendation, reviewer details and star score.
 * Three sort methods reorder the held list and an append method adds more reviews. All four then
 * call NotifyDataSetChanged so the list redraws. Rows report themselves disabled, so the list is
 * for display only.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Next.Droid.Platform.Controls;
using AlmeTix.Android.Controls;
using AlmeTix.Shared.Models;

namespace Next.Droid.Adapters.ProductPage {
    public class ProductReviewAdapter : BaseAdapter<ReviewResult> {
        /// <summary>
        /// Holds the caller's list until the first sort, which replaces it with a new sorted list.
        /// After that, appends no longer reach the caller's list.
        /// </summary>
        private List<ReviewResult> reviewResultList;
        private LayoutInflater inflator;

        public ProductReviewAdapter(Context context, List<ReviewResult> reviews) {
            this.reviewResultList = reviews;
            this.inflator = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
        }
        private ImageView RecommendedTickView { get; set; }
        public override ReviewResult this[int position] {
            get { return reviewResultList[position]; }
        }

        public override int Count {
            get { return reviewResultList.Count; }
        }

        /// <summary>
        /// The id is just the position, so an item's id changes when the list is sorted.
        /// </summary>
        public override long GetItemId(int position) {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent) {
            // A non-null convertView is a recycled row, so every field below is written on each
            // call to overwrite the previous review.
            if (convertView == null) {
                convertView = inflator.Inflate(lt.next.productpage.Resource.Layout.ProductReviews, parent, false);
            }

            // Numbering is one-based and follows the current order: a review titled Great at
            // position 0 shows 1. Great, and is renumbered after a sort.
            convertView.FindViewById<TextViewWithCustomFont>(lt.next.productpage.Resource.Id.ProductReviewTitle).Text = (position + 1).ToString() + ". " + reviewResultList[position].Review.Title;
            // ToLongDateString follows the current culture, so the date format varies with device
            // settings.
            convertView.FindViewById<TextViewWithCustomFont>(lt.next.productpage.Resource.Id.ProductReviewDate).Text = "Added " + reviewResultList[position].Review.SubmissionTime.ToLongDateString();
            convertView.FindViewById<TextViewWithCustomFont>(lt.next.productpage.Resource.Id.ProductReviewText).Text = reviewResultList[position].Review.Text;
            // The not-recommended branch sets Visibility to Gone and the recommended branch sets it
            // back to Visible, so a recycled row that once hid the tick shows it again for a
            // recommended review.
            if (reviewResultList[position].Review.IsRecommended) {
                convertView.FindViewById<TextViewWithCustomFont>(lt.next.productpage.Resource.Id.ProductReviewRecommendstext).Text = "Yes, I recommend this product.";
                convertView.FindViewById<TextViewWithCustomFont>(lt.next.productpage.Resource.Id.ProductReviewRecommendstext).Visibility = ViewStates.Visible;
                RecommendedTickView = convertView.FindViewById<ImageView>(lt.next.productpage.Resource.Id.ProductReviewTickView);
                RecommendedTickView.Visibility = ViewStates.Visible;
                RecommendedTickView.SetImageResource(lt.next.productpage.Resource.Drawable.ig_check_big);
            }
            else {
                convertView.FindViewById<TextViewWithCustomFont>(lt.next.productpage.Resource.Id.ProductReviewRecommendstext).Visibility = ViewStates.Gone;
                RecommendedTickView = convertView.FindViewById<ImageView>(lt.next.productpage.Resource.Id.ProductReviewTickView);
                RecommendedTickView.Visibility = ViewStates.Gone;
            }
            convertView.FindViewById<TextViewWithCustomFont>(lt.next.productpage.Resource.Id.ProductReviewText).Text = reviewResultList[position].Review.Text;
            convertView.FindViewById<TextViewWithCustomFont>(lt.next.productpage.Resource.Id.ProductReviewName).Text = reviewResultList[position].User.Nickname;
            // Builds From Location, Age AgeRange, Gender from the three user fields, in that fixed
            // order.
            convertView.FindViewById<TextViewWithCustomFont>(lt.next.productpage.Resource.Id.ProductReviewDetails).Text = "From " + reviewResultList[position].User.Location + ", Age " + reviewResultList[position].User.AgeRange + ", " + reviewResultList[position].User.Gender;
            convertView.FindViewById<RatingView>(lt.next.productpage.Resource.Id.ReviewRatingBar).Rating = reviewResultList[position].Ratings.Score;
            return convertView;
        }

        /// <summary>
        /// Returning false for every position makes every row non-clickable and non-selectable.
        /// </summary>
        public override bool IsEnabled(int position) {
            return false;
        }

        public void SortBySubmissionTime() {
            // LINQ ordering is stable, so reviews with equal keys keep their relative order. Here
            // the newest submission comes first.
            reviewResultList = reviewResultList.OrderByDescending(o => o.Review.SubmissionTime).ToList();
            NotifyDataSetChanged();
        }
        public void SortByRatingAscending() {
            // Lowest score first; ties keep the order left by the previous sort.
            reviewResultList = reviewResultList.OrderBy(o => o.Ratings.Score).ToList();
            NotifyDataSetChanged();
        }
        public void SortByRatingDescending() {
            reviewResultList = reviewResultList.OrderByDescending(o => o.Ratings.Score).ToList();
            NotifyDataSetChanged();
        }
        public void UpdateDataList(List<ReviewResult> reviews) {
            // New reviews are added at the end without re-sorting, so a sorted list may be out of
            // order after an append.
            reviewResultList.AddRange(reviews);
            NotifyDataSetChanged();
        }
    }
}
