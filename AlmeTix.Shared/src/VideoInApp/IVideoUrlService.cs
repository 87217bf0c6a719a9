/*
 * Builds a thumbnail URL synchronously from an entry id and size, and fetches the video URL
 * asynchronously.
 */
using System.Threading.Tasks;

namespace AlmeTix.Shared.VideoInApp
{
    public interface IVideoUrlService
    {
        string GetVideoThumbnailUrl(string entryId, int height, int width);
        Task<string> GetVideoUrlAsync(string entryId);
    }
}
