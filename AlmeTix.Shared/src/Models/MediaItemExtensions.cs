using System.Linq;
using AlmeTix.Shared.Enumerations;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// Image addresses of a shot's media: the image base address, then the image type's folder
    /// (a ValidImageType name, or "product/{size}" for a sized image), then the catalogue page
    /// (number or page reference) when one is given, then the file. A file is the item's FileName,
    /// or its Name with ".jpg".
    /// </summary>
    public static class MediaItemExtensions
    {
        private static string File(MediaItem mediaItem) =>
            !string.IsNullOrEmpty(mediaItem.FileName) ? mediaItem.FileName : mediaItem.Name + ".jpg";

        private static string Build(MediaItem mediaItem, string baseUrl, string folder, string page) =>
            $"{baseUrl}{folder}/{(string.IsNullOrEmpty(page) ? string.Empty : page + "/")}{File(mediaItem)}";

        public static string GetImageUrlFromBase(this MediaItem mediaItem, string baseUrl) => baseUrl + File(mediaItem);

        public static string GetImageUrlOfType(this MediaItem mediaItem, ValidImageType imageType, string baseUrl, int pageNumber = 0) =>
            Build(mediaItem, baseUrl, imageType.ToString(), pageNumber > 0 ? pageNumber.ToString() : null);

        public static string GetImageUrlOfTypewithPageRef(this MediaItem mediaItem, ValidImageType imageType, string pageReference, string baseUrl) =>
            Build(mediaItem, baseUrl, imageType.ToString(), pageReference);

        public static string GetImageUrlOfSize(this MediaItem mediaItem, int size, string baseUrl, int pageNumber) =>
            Build(mediaItem, baseUrl, $"product/{size}", pageNumber > 0 ? pageNumber.ToString() : null);

        public static string GetImageUrlOfSize(this MediaItem mediaItem, int size, string baseUrl, string pageReference) =>
            Build(mediaItem, baseUrl, $"product/{size}", pageReference);

        public static string GetThumbNailImage(this MediaItem mediaItem, int pageNumber, string baseUrl) =>
            mediaItem.GetImageUrlOfType(ValidImageType.Item_Thumbnail, baseUrl, pageNumber);

        /// <summary>
        /// The image at a position of the shot, of the given type; null past the last image.
        /// </summary>
        public static string GetImageUrlOfType(this ShotMedia media, ValidImageType imageType, int imagePosition) =>
            media?.MediaItems?.ElementAtOrDefault(imagePosition)?.GetImageUrlOfType(imageType, media.ImageBaseUrl);

        /// <summary>
        /// A clearance item's image at a position, straight from its base address.
        /// </summary>
        public static string GetClearanceImageUrl(this ShotMedia media, int imagePosition) =>
            media?.MediaItems?.ElementAtOrDefault(imagePosition)?.GetImageUrlFromBase(media.ImageBaseUrl);
    }
}
