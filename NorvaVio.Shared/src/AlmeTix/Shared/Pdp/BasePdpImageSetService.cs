using System;
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.ImageManagement;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// Shared part of a brand's product image service: the main image list of the last generated
    /// colour, how a media item becomes an image address, and the split between pictures and
    /// videos. Brands decide which addresses make up each list.
    /// </summary>
    public abstract class BasePdpImageSetService : IPdpImageSetService
    {
        /// <summary>
        /// Feature that serves images through the image manager (Akamai), which resizes on request.
        /// </summary>
        private const string ImageManagerFeature = "imagemanager";

        private const int ThumbnailWidth = 150;

        private readonly IFeatureService _featureService;
        private readonly IConnectivityHelper _connectivityHelper;
        private readonly IAkamaiImageryHelper _akamaiImageryHelper;

        protected BasePdpImageSetService(IPdpAccessibilityService pdpAccessibilityService,
            IFeatureService featureService,
            IConnectivityHelper connectivityHelper,
            IAkamaiImageryHelper akamaiImageryHelper,
            IAppValueProvider valueProvider)
        {
            PdpAccessibilityService = pdpAccessibilityService;
            _featureService = featureService;
            _connectivityHelper = connectivityHelper;
            _akamaiImageryHelper = akamaiImageryHelper;
            ValueProvider = valueProvider;
        }

        /// <summary>
        /// True where the brand's product shots are 3:4 rather than 2:3.
        /// </summary>
        protected abstract bool Is34Ratio { get; }

        protected IPdpAccessibilityService PdpAccessibilityService { get; }

        protected IAppValueProvider ValueProvider { get; }

        protected bool IsEvoucher { get; set; }

        /// <summary>
        /// Main images of the colour generated last; the zoom lists are taken from it.
        /// </summary>
        protected List<string> MainImageUrls { get; set; } = new List<string>();

        protected bool IsAkamaiEnabled => _featureService.IsFeatureActive(ImageManagerFeature);

        public abstract IEnumerable<ImageCarouselItem> GenerateMainImageUrls(CustomColor activeColor, bool isNextUkSaleClearance = false, bool isEvoucher = false, bool isSaleEvent = false);

        public abstract IEnumerable<string> GenerateZoomImageUrls(CustomColor activeColor);

        public abstract IEnumerable<string> GenerateZoomThumbnailImageUrls(CustomColor activeColor);

        public abstract string GenerateSetItemThumbnailUrl(CustomColor activeColor);

        /// <summary>
        /// Item-image paths fill the {0} placeholder of the file name with "AltItemShot"; all other
        /// paths use "shotview".
        /// </summary>
        protected string FormatImageUrl(MediaItem mediaItem)
        {
            return mediaItem.FileName.ToLower().Contains("/itemimages/")
                ? string.Format(mediaItem.FileName, "AltItemShot")
                : string.Format(mediaItem.FileName, "shotview");
        }

        protected bool IsMediaItemVideo(string url) =>
            url?.EndsWith(".mp4", StringComparison.OrdinalIgnoreCase) ?? false;

        /// <summary>
        /// The address to play for a video entry of the colour's list; pictures have none.
        /// </summary>
        protected string GetMediaItemVideoUrl(string url, CustomColor activeColor) =>
            IsMediaItemVideo(url) ? url : null;

        protected IEnumerable<string> FilterOutVideos(IEnumerable<string> urls) =>
            urls?.Where(url => !IsMediaItemVideo(url)) ?? Enumerable.Empty<string>();

        /// <summary>
        /// Thumbnails are asked for at a fixed width, twice that on a fast (LTE) connection.
        /// </summary>
        protected string GetResizedThumbnailImageUrl(string imageUrl) =>
            _akamaiImageryHelper.Resize(imageUrl, _connectivityHelper.CheckLTEStatus() ? ThumbnailWidth * 2 : ThumbnailWidth);
    }
}
