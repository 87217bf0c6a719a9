using System.Threading.Tasks;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Epm.Modellers.Pdp
{
    /// <summary>
    /// The EPM product (graph) response carries the product content under its data root.
    /// </summary>
    public class GraphPdpResponse
    {
        public Content Data { get; set; }
    }

    /// <summary>
    /// The EPM reviews response carries the reviews under its data root.
    /// </summary>
    public class EpmReviewResponse
    {
        public ReviewResponse Data { get; set; }
    }

    /// <summary>
    /// Maps EPM PDP and review responses into the app models: the product name falls back to the
    /// lead style's name, and a review response always has a result list.
    /// </summary>
    public class PdpContentModeller : IPdpContentModeller
    {
        public Task<Content> ModelContentFromGraphPdpResponseAsync(GraphPdpResponse graphPdpResponse)
        {
            var content = graphPdpResponse?.Data;
            if (content != null && string.IsNullOrEmpty(content.ProductName))
            {
                content.ProductName = content.Style?.Name;
            }
            return Task.FromResult(content);
        }

        public ReviewResponse MapEpmReviewResponseToReviewResponse(EpmReviewResponse epmReviewResponse)
        {
            var reviews = epmReviewResponse?.Data ?? new ReviewResponse();
            reviews.Results ??= new System.Collections.Generic.List<ReviewResult>();
            return reviews;
        }
    }
}
