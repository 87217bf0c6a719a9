using System.Threading.Tasks;
using AlmeTix.Shared.ImageManagement;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.VideoInApp
{
    /// <summary>
    /// Product videos sit with the product media: an entry plays as "entry.mp4" on the product
    /// image base URL (the form the PDP image set treats as a video) and its still is "entry.jpg"
    /// there, resized through Akamai to the asked width.
    /// </summary>
    public class VideoUrlService : IVideoUrlService
    {
        private readonly IAppValueProvider _valueProvider;
        private readonly IAkamaiImageryHelper _akamaiImageryHelper;

        public VideoUrlService(IAppValueProvider valueProvider, IAkamaiImageryHelper akamaiImageryHelper)
        {
            _valueProvider = valueProvider;
            _akamaiImageryHelper = akamaiImageryHelper;
        }

        public string GetVideoThumbnailUrl(string entryId, int height, int width)
            => string.IsNullOrEmpty(entryId) ? null : _akamaiImageryHelper.Resize(_valueProvider.ProductBaseImageUrl + entryId + ".jpg", width);

        public Task<string> GetVideoUrlAsync(string entryId)
            => Task.FromResult(string.IsNullOrEmpty(entryId) ? null : _valueProvider.ProductBaseImageUrl + entryId + ".mp4");
    }
}
