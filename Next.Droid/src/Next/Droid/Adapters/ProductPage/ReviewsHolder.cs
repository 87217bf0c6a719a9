/*
 * Holds direct references to the views of one review row in a RecyclerView. Binding code can then
 * set review text, rating, dates and recommendation parts without repeated lookups.
 */
using Android.Content;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Next.Droid.Platform.Controls;
using AlmeTix.Android.Controls;
using AlmeTix.Shared.Models;

namespace Next.Droid.Adapters.ProductPage {
    public class ReviewsHolder : RecyclerView.ViewHolder {
        public TextViewWithCustomFont ReviewTitle;
        public RatingView ReviewRatingStars;
        public TextViewWithCustomFont ReviewDate;
        public ImageView RecommendedTick;
        public TextViewWithCustomFont ReviewText;
        public TextViewWithCustomFont ReviewerUsername;
        public TextViewWithCustomFont ReviewerDetails;
        public TextViewWithCustomFont RecommendedText;
        public ImageView RecommendedTickView;
        public LinearLayout IR;

        public ReviewsHolder(Android.Views.View v) : base(v) {
            // The rating bar is looked up by the recommendation rating bar id, not by the
            // ReviewRatingBar id that ProductReviewAdapter uses.
            ReviewRatingStars = v.FindViewById<RatingView>(lt.next.productpage.Resource.Id.ProductReviewRecommendationRatingBar);
            // These explicit casts throw InvalidCastException if the id resolves to a view of
            // another type, while a missing id leaves the field null.
            ReviewDate = (TextViewWithCustomFont)v.FindViewById(lt.next.productpage.Resource.Id.ProductReviewDate);
            ReviewText = (TextViewWithCustomFont)v.FindViewById(lt.next.productpage.Resource.Id.ProductReviewText);
            ReviewerUsername = (TextViewWithCustomFont)v.FindViewById(lt.next.productpage.Resource.Id.ProductReviewName);
            ReviewerDetails = (TextViewWithCustomFont)v.FindViewById(lt.next.productpage.Resource.Id.ProductReviewDetails);
            RecommendedText = (TextViewWithCustomFont)v.FindViewById(lt.next.productpage.Resource.Id.ProductReviewRecommendstext);
            RecommendedTickView = (ImageView)v.FindViewById(lt.next.productpage.Resource.Id.ProductReviewTickView);
        }
    }
}
