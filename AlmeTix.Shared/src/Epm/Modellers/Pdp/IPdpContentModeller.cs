/*
 * Builds Content from a graph PDP response asynchronously; maps a review response synchronously.
 */
using System.Threading.Tasks;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Epm.Modellers.Pdp
{
    public interface IPdpContentModeller
    {
        Task<Content> ModelContentFromGraphPdpResponseAsync(GraphPdpResponse graphPdpResponse);
        ReviewResponse MapEpmReviewResponseToReviewResponse(EpmReviewResponse epmReviewResponse);
    }
}
