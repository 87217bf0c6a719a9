/*
 * Carries a product's reviews to a review screen and flattens them into one display list.
 * GetNavData serialises a ReviewResponse to JSON for navigation, and Init reads it back together
 * with the optional product id. Every assignment to RevResponse, from Init or from a successful
 * GetReview fetch, rebuilds FeeFoReviewResponses from scratch. That rebuild discards anything
 * added earlier, such as a header from AddReviewHeaderItem. PageTitle is recomputed from the
 * current response on each read.
 */
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.ViewModels.Interfaces;
using AlmeTix.Shared.Enumerations;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using AlmeTix.Shared.Helpers;

namespace AlmeTix.Shared.ViewModels
{
    public class ProductReviewViewModel : BaseViewModel, IProductReviewViewModel
    {
        public static readonly string ReviewResponseNavKey = "ReviewResponseNavKey";
        public static readonly string ProductIdNavKey = "ProductIdNavKey";
        public static readonly string ProductDescNavKey = "ProductDescNavKey";

        private readonly ITranslationProvider _translationProvider;
        private readonly IAnalyticsService _analyticsProvider;
        private readonly ITPCatalogueProvider _catalogueService;
        private readonly ILoggingProvider _loggingProvider;

        private ReviewResponse revResponse;

        /// <summary>
        /// A single list instance created in the constructor. BuildFeefoResponses clears and
        /// refills it in place rather than replacing it, so anyone holding this reference sees each
        /// rebuild.
        /// </summary>
        public List<AlmeTix.Shared.Models.FeefoReviewResponse> FeeFoReviewResponses;

        public ProductReviewViewModel(
            ITranslationProvider translationProvider,
            IAnalyticsService analyticsProvider,
            ITPCatalogueProvider catalogueService,
            ILoggingProvider loggingProvider)
        {
            _translationProvider = translationProvider;
            _analyticsProvider = analyticsProvider;
            _catalogueService = catalogueService;
            _loggingProvider = loggingProvider;

            ScreenName = "Reviews";
            PixelScreenName = "reviews";

            FeeFoReviewResponses = new List<AlmeTix.Shared.Models.FeefoReviewResponse>();
        }

        /// <summary>
        /// Pairs with Init: the review response travels as a JSON string under
        /// ReviewResponseNavKey, and Init deserialises it back.
        /// </summary>
        public static Dictionary<string, string> GetNavData(ReviewResponse reviewResponse, string productId, string productDescription)
        {
            return new Dictionary<string, string>
            {
                { ReviewResponseNavKey, JsonConvert.SerializeObject(reviewResponse) },
                { ProductIdNavKey, productId },
                { ProductDescNavKey, productDescription },
            };
        }

        public override void Init(IDictionary<string, string> navData)
        {
            // ProductId is optional and becomes null when absent, but the response key is read
            // with the indexer, so a missing key throws. ProductId is set first because assigning
            // RevResponse runs BuildFeefoResponses, which uses ProductId in its log entry.
            ProductId = navData.TryGetValue(ProductIdNavKey, out var productId) ? productId : null;
            RevResponse = JsonConvert.DeserializeObject<ReviewResponse>(navData[ReviewResponseNavKey]);
        }

        public string PageTitle
        {
            get
            {
                // Fallback to just Reviews
                if (string.IsNullOrEmpty(revResponse?.ReviewItem?.Name))
                {
                    return _translationProvider.Translate("Reviews");
                }

                // A null Results list makes the lifted comparison false, so the singular label is
                // used. With 3 results, the title is the translated "Reviews for" followed by the
                // decoded name.
                var reviewsForLabel = RevResponse.Results?.Count > 1 ? "Reviews for" : "Review for";
                reviewsForLabel = _translationProvider.Translate(reviewsForLabel);
                // The name may hold HTML entities such as &amp;, so it is decoded to plain text
                // before display.
                var productTitle = WebUtility.HtmlDecode(revResponse.ReviewItem.Name ?? string.Empty);
                return reviewsForLabel + " " + productTitle;
            }
        }

        public ReviewResponse RevResponse
        {
            get { return revResponse; }
            set
            {
                revResponse = value;
                // Rebuilding here keeps the flattened list in step with each new response. A null
                // response empties the list.
                BuildFeefoResponses();
            }
        }

        public Task<ReviewResponse> ReviewResponseTask { get; set; }
        public string ProductId { get; set; }

        public string SortBy { get; set; }
        public int PageNumber { get; set; }

        public async Task GetReview()
        {
            // Without a product id, no request is made and the current response is kept.
            if(ProductId != null)
            {
                ReviewResponseTask = _catalogueService.GetReview(ProductId, SortBy, PageNumber);
                await TaskRunner.RunSafe<ReviewResponse>(ReviewResponseTask);
                // Result is read only after a successful completion, because reading it on a
                // faulted task would throw. On failure or cancellation, the previous RevResponse
                // and list stay as they were.
                if(ReviewResponseTask.IsCompleted && !ReviewResponseTask.IsFaulted && !ReviewResponseTask.IsCanceled)
                {
                    RevResponse = ReviewResponseTask.Result;
                }
            }
        }

        private void BuildFeefoResponses()
        {
            // Example: two reviews where the first has two client replies give four entries in
            // this order: review 1, reply, reply, review 2. Each reply directly follows its
            // review.
            FeeFoReviewResponses.Clear();
            if (RevResponse?.Results != null)
            {
                foreach (var result in RevResponse.Results)
                {
                    var feefoResponse = new AlmeTix.Shared.Models.FeefoReviewResponse
                    {
                        ReviewResult = result,
                        ResponseType = ReviewResponseType.CustomerReview,
                    };
                    FeeFoReviewResponses.Add(feefoResponse);
                    if (result.ClientResponses != null && result.ClientResponses.Length != 0)
                    {
                        foreach (var clientResponse in result.ClientResponses)
                        {
                            var response = new AlmeTix.Shared.Models.FeefoReviewResponse
                            {
                                ResponseType = ReviewResponseType.ClientReply,
                                ReviewResponse = clientResponse,
                            };
                            FeeFoReviewResponses.Add(response);
                        }
                    }
                }
            }

            // Logs a content issue when the reported total differs from the number of results
            // received. When RevResponse is null, both sides are null and nothing is logged. The
            // item falls back to the response's item number when ProductId is null.
            if (RevResponse?.TotalResults != RevResponse?.Results?.Count)
            {
                _loggingProvider.TrackContentIssue("app", "inconsistent_review_count", new Dictionary<string, string>
                {
                    {"item", ProductId ?? RevResponse?.ReviewItem?.ItemNumber },
                    { "text", $"{RevResponse?.TotalResults} - {RevResponse?.Results?.Count}" },
                    { "url", _catalogueService.BaseAddress.ToString() },
                });
            }
        }

        public void AddReviewHeaderItem()
        {
            var feefoResponse = new AlmeTix.Shared.Models.FeefoReviewResponse
            {
                ResponseType = ReviewResponseType.Header,
            };
            // Puts a header entry first. Each RevResponse assignment clears the list, so the
            // header must be added again after a rebuild. Calling this twice adds two headers.
            FeeFoReviewResponses.Insert(0, feefoResponse);
        }
    }
}
