/*
 * Fills a RecyclerView of product reviews from the view model's FeeFoReviewResponses list. Each
 * entry's ResponseType is used as the view type: it picks the holder that OnCreateViewHolder
 * inflates and the fill method that OnBindViewHolder calls. There are three kinds: a summary
 * header with an average rating and per-star bars, a customer review, and a client reply. Text
 * that combines a label with a value is swapped around for right-to-left languages. The
 * constructor runs before any binding and may ask the view model to add the header entry.
 */
using AndroidX.RecyclerView.Widget;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.ViewModels;
using TelmeZo.Extensions;
using Android.Views;
using System.Linq;
using Android.Content;
using System;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Constants;
using ClientSession = TelmeZo.Models.ClientSession;

namespace Next.Droid.Adapters.ProductPage
{
    public class ProductPageReviewAdapter : RecyclerView.Adapter
    {
        public ProductPageReviewAdapter(ProductReviewViewModel viewModel)
        {
            this.viewModel = viewModel;

            // The header item is requested only in Normal app mode; in any other mode the list has
            // only what the view model already holds.
            if(TelmeZo.Infrastructure.DeviceDetail.Current.Client.AppMode == TelmeZo.Infrastructure.AppMode.Normal)
            {
                viewModel.AddReviewHeaderItem();
            }
        }

        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        ProductReviewViewModel viewModel { get; set; }

        /// <summary>
        /// Counts every entry, including the header and replies, so positions match the list
        /// directly.
        /// </summary>
        public override int ItemCount => viewModel.FeeFoReviewResponses.Count;

        /// <summary>
        /// Fills the one summary header: five fixed star rows, the average rating, the total count
        /// and a bar for each star value.
        /// </summary>
        void ProcessHeader(RecyclerView.ViewHolder viewHolder)
        {

            // Each row's rating view always shows its own star count as a label; the row's numbers
            // come from the distribution below.
            int fiveStarsScore = 5;
            int fourStarsScore = 4;
            int threeStarsScore = 3;
            int twoStarsScore = 2;
            int oneStarsScore = 1;

            ReviewsSummaryHolder holder = viewHolder as ReviewsSummaryHolder;

            holder.FiveStarRatingView.Rating = fiveStarsScore;
            holder.FourStarRatingView.Rating = fourStarsScore;
            holder.ThreeStarRatingView.Rating = threeStarsScore;
            holder.TwoStarRatingView.Rating = twoStarsScore;
            holder.OneStarRatingView.Rating = oneStarsScore;

            holder.OverallRatingView.Rating = viewModel.RevResponse.ReviewItem.ReviewStatistics.AverageOverallRating;

            // Uses TotalResults when positive, otherwise the number of returned results, otherwise
            // 0; a TotalResults of 0 with 3 results shows 3.
            int reviewsReturnedIn = 0;

            if (viewModel.RevResponse.TotalResults > 0)
            {
                reviewsReturnedIn = viewModel.RevResponse.TotalResults;
            }
            else
            {
                if (viewModel.RevResponse.Results.Count > 0)
                    reviewsReturnedIn = viewModel.RevResponse.Results.Count;
            }

            // Right-to-left puts the number after the label, for example "Reviews 12"; otherwise
            // it comes first, as in "12 Reviews".
            holder.NumberOfRatingsTextView.Text = ClientSession.Current.Country?.SelectedLanguage?.IsRightToLeft == true
                ? $"{StringExtensions.Translate("Reviews")} {reviewsReturnedIn}"
                : $"{reviewsReturnedIn} {StringExtensions.Translate("Reviews")}";

            // Every bar shares the total review count as its maximum, so with 10 reviews and 4
            // five-star ones that bar is 40% full.
            var reviewCount = viewModel.RevResponse.ReviewItem.ReviewStatistics.TotalReviewCount;
            holder.FiveStarProgressBar.Max = reviewCount;
            holder.FourStarProgressBar.Max = reviewCount;
            holder.ThreeStarProgressBar.Max = reviewCount;
            holder.TwoStarProgressBar.Max = reviewCount;
            holder.OneStarProgressBar.Max = reviewCount;

            var ratingDistributionList = viewModel?.RevResponse?.ReviewItem?.ReviewStatistics?.RatingDistribution;

            if (ratingDistributionList != null)
            {
                // Only rating values 1 to 5 are matched; other values are skipped, and stars
                // missing from the distribution keep whatever the bar and text already showed.
                foreach (var item in ratingDistributionList)
                {
                    if (item.RatingValue == 1m)
                    {
                        holder.OneStarProgressBar.Progress = item.Count;
                        holder.NumberOfOneStarRatingsTextView.Text = item.Count.ToString();
                        // The spoken description is built in English by GetReviewText and then
                        // passed through the translator.
                        holder.NumberOfOneStarRatingsTextView.ContentDescription = _translationProvider.Translate(GetReviewText(item.Count, "1"));
                    }
                    else if (item.RatingValue == 2)
                    {
                        holder.TwoStarProgressBar.Progress = item.Count;
                        holder.NumberOfTwoStarRatingsTextView.Text = item.Count.ToString();
                        holder.NumberOfTwoStarRatingsTextView.ContentDescription = _translationProvider.Translate(GetReviewText(item.Count, "2"));

                    }
                    else if (item.RatingValue == 3)
                    {
                        holder.ThreeStarProgressBar.Progress = item.Count;
                        holder.NumberOfThreeStarRatingsTextView.Text = item.Count.ToString();
                        holder.NumberOfThreeStarRatingsTextView.ContentDescription = _translationProvider.Translate(GetReviewText(item.Count, "3"));
                    }
                    else if (item.RatingValue == 4)
                    {
                        holder.FourStarProgressBar.Progress = item.Count;
                        holder.NumberOfFourStarRatingsTextView.Text = item.Count.ToString();
                        holder.NumberOfFourStarRatingsTextView.ContentDescription = _translationProvider.Translate(GetReviewText(item.Count, "4"));
                    }
                    else if (item.RatingValue == 5)
                    {
                        holder.FiveStarProgressBar.Progress = item.Count;
                        holder.NumberOfFiveStarRatingsTextView.Text = item.Count.ToString();
                        holder.NumberOfFiveStarRatingsTextView.ContentDescription = _translationProvider.Translate(GetReviewText(item.Count, "5"));
                    }
                }
            }            
        }

        /// <summary>
        /// Picks singular or plural wording for both counts. For example, reviewCount 1 with "3"
        /// gives "This item is rated 3 stars with 1 review", and 5 with "1" gives "This item is
        /// rated 1 star with 5 reviews".
        /// </summary>
        private string GetReviewText(int reviewCount, string starsCount)
        {
            if (reviewCount == 1)
            {
                if (float.Parse(starsCount) == 1)
                {
                    return "This item is rated 1 star with 1 review";
                }
                else
                {
                    return $"This item is rated {starsCount} stars with 1 review";
                }
            }
            else
            {
                if (float.Parse(starsCount) == 1)
                {
                    return $"This item is rated 1 star with {reviewCount} reviews";
                }
                else
                {
                    return $"This item is rated {starsCount} stars with {reviewCount} reviews";
                }
            }
        }

        /// <summary>
        /// Fills one customer review from the entry's ReviewResult: date, text, nickname, optional
        /// location and star score.
        /// </summary>
        void ProcessReviewHolder(RecyclerView.ViewHolder viewHolder, FeefoReviewResponse res)
        {
            ReviewsHolder holder = viewHolder as ReviewsHolder;
            ResultReview review = res?.ReviewResult?.Review;
            ResultUser user = res?.ReviewResult?.User;
            ResultRatings rating = res?.ReviewResult?.Ratings;

            // Cleared first because holders are reused; without this, a reviewer with no location
            // would show the previous reviewer's.
            holder.ReviewerDetails.Text = "";
             
            // Right-to-left puts the date before the translated "Added" label.
            holder.ReviewDate.Text = ClientSession.Current.Country?.SelectedLanguage?.IsRightToLeft == true
                ? $"{review.SubmissionTime.ToLongDateString()} {StringExtensions.Translate("Added")} "
                : $"{StringExtensions.Translate("Added")} {review.SubmissionTime.ToLongDateString()}";
            holder.ReviewText.Text = review.Text;

            holder.ReviewerUsername.Text = user.Nickname;

            // A location line appears only when the location has non-whitespace text.
            if (!string.IsNullOrWhiteSpace(user.Location))
            {
                holder.ReviewerDetails.Text = ClientSession.Current.Country?.SelectedLanguage?.IsRightToLeft == true
                    ? $"{user.Location} {StringExtensions.Translate("From")}"
                    : $"{StringExtensions.Translate("From")} {user.Location}";
            }
            
            holder.ReviewRatingStars.Rating = rating.Score;
        }

        /// <summary>
        /// Fills a client reply with its date, the responder's name and the reply text.
        /// </summary>
        public void ProcessReviewResponseHolder(RecyclerView.ViewHolder viewHolder, FeefoReviewResponse res)
        {
            var responseHolder = viewHolder as ReviewsResponseHolder;
            (viewHolder as ReviewsResponseHolder).ResponseDate.Text = $"{StringExtensions.Translate("Added")} {res.ReviewResponse.Date.ToString("d MMMM yyyy")}";
            responseHolder.ResponseFrom.Text = $"{StringExtensions.Translate("Response from")} {res.ReviewResponse.Name}";
            responseHolder.ResponseText.Text = res.ReviewResponse.Response;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // ElementAtOrDefault leaves the holder unbound when the position is past the end; any
            // other response type is ignored.
            FeefoReviewResponse responseObject = viewModel.FeeFoReviewResponses.ElementAtOrDefault(position);

            if (responseObject is not null)
            {

                switch (responseObject.ResponseType)
                {
                    case ReviewResponseType.Header:
                        ProcessHeader(holder);
                        break;
                    case ReviewResponseType.CustomerReview:
                        ProcessReviewHolder(holder, responseObject);
                        break;
                    case ReviewResponseType.ClientReply:
                        ProcessReviewResponseHolder(holder, responseObject);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns null for a view type that isn't one of the three response types.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            RecyclerView.ViewHolder vh = null;
            switch (viewType)
            {
                case (int)ReviewResponseType.Header:
                    vh = new ReviewsSummaryHolder(LayoutInflater.From(parent.Context)
                                                         .Inflate(Resource.Layout.view_product_page_review_summary, parent, false));
                    break;
                case (int)ReviewResponseType.CustomerReview:
                    vh = new ReviewsHolder(LayoutInflater.From(parent.Context)
                                         .Inflate(Resource.Layout.item_product_review, parent, false));
                    break;
                case (int)ReviewResponseType.ClientReply:
                    vh = new ReviewsResponseHolder(LayoutInflater.From(parent.Context)
                                                       .Inflate(Resource.Layout.response_item_prod_page_review, parent, false));
                    break;
            }
            return vh;
        }

        public override int GetItemViewType(int position)
        {
            // Uses ElementAt, so a position past the end of the list throws instead of returning a
            // default.
            return (int)viewModel.FeeFoReviewResponses.ElementAt(position).ResponseType;
        }
    }
}
