using AlmeTix.Shared.Enumerations;
using System;
using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A page of a product's reviews: the reviewed item with its rating statistics, and the
    /// reviews of this page (TotalResults counts all pages).
    /// </summary>
    public class ReviewResponse
    {
        public int TotalResults { get; set; }
        public ReviewItem ReviewItem { get; set; }
        public List<ReviewResult> Results { get; set; } = new List<ReviewResult>();
    }

    public class ReviewItem
    {
        public string Name { get; set; }
        public string ItemNumber { get; set; }
        public ReviewStatistics ReviewStatistics { get; set; }
    }

    public class ReviewStatistics
    {
        public decimal? AverageOverallRating { get; set; }
        public int TotalReviewCount { get; set; }
        /// <summary>
        /// How many reviews gave each rating (1 to 5).
        /// </summary>
        public List<RatingDistributionItem> RatingDistribution { get; set; }
    }

    public class RatingDistributionItem
    {
        public decimal RatingValue { get; set; }
        public int Count { get; set; }
    }

    /// <summary>
    /// One customer review: the review, who wrote it, the rating given, and the merchant's
    /// replies to it.
    /// </summary>
    public class ReviewResult
    {
        public ResultReview Review { get; set; }
        public ResultUser User { get; set; }
        public ResultRatings Ratings { get; set; }
        public ReviewClientResponse[] ClientResponses { get; set; }
    }

    public class ResultReview
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime SubmissionTime { get; set; }
        public bool IsRecommended { get; set; }
    }

    public class ResultUser
    {
        public string Nickname { get; set; }
        public string Location { get; set; }
        public string AgeRange { get; set; }
        public string Gender { get; set; }
    }

    public class ResultRatings
    {
        public decimal Score { get; set; }
    }

    /// <summary>
    /// A merchant's reply to a review.
    /// </summary>
    public class ReviewClientResponse
    {
        public string Name { get; set; }
        public string Response { get; set; }
        public DateTime Date { get; set; }
    }

    /// <summary>
    /// One row of the reviews list (see ReviewResponseType): the header, a customer review
    /// (ReviewResult) or a merchant reply (ReviewResponse).
    /// </summary>
    public class FeefoReviewResponse
    {
        public ReviewResponseType ResponseType { get; set; }
        public ReviewResult ReviewResult { get; set; }
        public ReviewClientResponse ReviewResponse { get; set; }
    }
}
