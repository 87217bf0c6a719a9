/*
 * Builds the carousel, zoom and thumbnail image URLs for a product color, on top of
 * BasePdpImageSetService. GenerateMainImageUrls returns a lazily run sequence that, once
 * enumerated, stores its URLs in the shared MainImageUrls list. GenerateZoomImageUrls and the
 * e-voucher branch of GenerateZoomThumbnailImageUrls read that list, so they see whatever the last
 * enumerated carousel sequence produced. Normal colors merge media items with alternate image
 * URLs, dropping alternates that repeat a media item's code. The clearance path uses media items
 * only.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using AlmeTix.Shared.FindSimilar;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.ImageManagement;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace NorvaVio.Shared.Pdp
{
#pragma warning disable CS0618  // CustomColor.AltImageImageURLs is obsolete

public class PdpImageSetService : BasePdpImageSetService, IPdpImageSetService
{
    protected override bool Is34Ratio => false;

    private readonly IItemCodeFormatProvider _itemCodeFormatProvider;
    private readonly IConnectivityHelper _connectivityHelper;
    private readonly IAkamaiImageryHelper _akamaiImageryHelper;
    /// <summary>
    /// Set to true only after a carousel sequence has been enumerated to its end, not when
    /// GenerateMainImageUrls merely returns.
    /// </summary>
    private bool _hasGenerateMainImageUrlsBeenCalled = false;

    public PdpImageSetService(IPdpAccessibilityService pdpAccessibilityService,
        IItemCodeFormatProvider itemCodeFormatProvider,
        IFeatureService featureService,
        IAkamaiImageryHelper akamaiImageryHelper,
        IConnectivityHelper connectivityHelper,
        IAppValueProvider valueProvider)
        : base(pdpAccessibilityService, featureService, connectivityHelper, akamaiImageryHelper, valueProvider)
    {
        _itemCodeFormatProvider = itemCodeFormatProvider;
        _connectivityHelper = connectivityHelper;
        _akamaiImageryHelper = akamaiImageryHelper;
    }

    /// <summary>
    /// Generates the imagery collection source from the active color.
    /// </summary>
    /// <param name="activeColor">Active color</param>
    /// <returns>ImagesCollectionSource</returns>
    public override IEnumerable<ImageCarouselItem> GenerateMainImageUrls(CustomColor activeColor, bool isNextUkSaleClearance = false, bool isEvoucher = false, bool isSaleEvent = false)
    {
        IsEvoucher = isEvoucher;
        // Clear runs at once, but the local iterators below reassign MainImageUrls only when the
        // caller starts enumerating, so until then zoom URLs come from an empty list.
        MainImageUrls.Clear();

        // A null color still yields one blank item, so the carousel always has at least one entry.
        if (activeColor == null)
        {
            return new List<ImageCarouselItem>
            {
                new(string.Empty, null, string.Empty, string.Empty)
            };
        }

        // LTE status is read once per call and then chooses the width passed to Resize for every
        // item in the sequence.
        var islte = _connectivityHelper.CheckLTEStatus();
        if (isNextUkSaleClearance)
        {
            return Nextclearance(activeColor);
        }
        else
        {
            return NormalMainUrl(activeColor);
        }

        IEnumerable<ImageCarouselItem> NormalMainUrl(CustomColor activeColor)
        {
            // Select is deferred, so FormatImageUrl runs again on each pass over mediaImages, and
            // MergeMediaAndAltImages makes two passes.
            IEnumerable<string>? mediaImages = activeColor.Media?.MediaItems?.Select((mediatItem) => FormatImageUrl(mediatItem));
            mediaImages ??= Enumerable.Empty<string>();
            var altImages = activeColor.AltImageImageURLs ?? Array.Empty<string>();

            // Enumerating the returned sequence a second time rebuilds and reassigns
            // MainImageUrls.
            MainImageUrls = MergeMediaAndAltImages(mediaImages, altImages).ToList();
            for (var i = 0; i < MainImageUrls.Count; i++)
            {
                yield return new ImageCarouselItem(
                    _akamaiImageryHelper.Resize(MainImageUrls[i], islte ? 728 : 364),
                    GenerateFallbackImageUrl(activeColor),
                    PdpAccessibilityService.GetImageCarouselAccessibilityLabel(i, MainImageUrls.Count),
                    PdpAccessibilityService.GetImageCarouselAutomationId(i, MainImageUrls.Count),
                    null,
                    null,
                    IsMediaItemVideo(MainImageUrls[i]),
                    GetMediaItemVideoUrl(MainImageUrls[i], activeColor));
            }

            _hasGenerateMainImageUrlsBeenCalled = true;
        }

        IEnumerable<ImageCarouselItem> Nextclearance(CustomColor activeColor)
        {
            // Clearance URLs are built from the base image URL plus FormatItemFileName. There are
            // no alternate images and no fallback URL here.
            MainImageUrls = activeColor.Media?.MediaItems?.Select((mediaItem) => ValueProvider.ProductBaseImageUrl + FormatItemFileName(mediaItem)).ToList() ?? new List<string>();

            for (var i = 0; i < MainImageUrls.Count; i++)
            {
                yield return new ImageCarouselItem(
                    _akamaiImageryHelper.Resize(MainImageUrls[i], islte ? 728 : 364),
                    null,
                    PdpAccessibilityService.GetImageCarouselAccessibilityLabel(i, MainImageUrls.Count),
                    PdpAccessibilityService.GetImageCarouselAutomationId(i, MainImageUrls.Count),
                    null,
                    null,
                    IsMediaItemVideo(MainImageUrls[i]),
                    GetMediaItemVideoUrl(MainImageUrls[i], activeColor));
            }

            _hasGenerateMainImageUrlsBeenCalled = true;
        }
    }

    /// <summary>
    /// Returns the media images in order, followed by each alternate whose normalised code matches
    /// no media image. For example, "a/b/c.jpg".Split('/').LastOrDefault() gives "c.jpg", and that
    /// segment is passed through RemoveDashesInItemCode before comparison.
    /// </summary>
    private IEnumerable<string> MergeMediaAndAltImages(IEnumerable<string> mediaImages, IEnumerable<string> altImages)
    {
        var newList = new List<string>();

        if (mediaImages != null && altImages != null)
        {
            // Holds the normalised alternate codes, index-aligned with altImages, so a match at an
            // index identifies the alternate URL to drop.
            var removeExtraImage = new List<string>();
            foreach (var altImage in altImages)
            {
                removeExtraImage.Add(_itemCodeFormatProvider.RemoveDashesInItemCode(altImage.Split('/').LastOrDefault()));
            }

            newList.AddRange(mediaImages);
            newList.AddRange(altImages);
            var countOfAlternateImage = altImages.Count();
            foreach (var mediaImage in mediaImages)
            {
                var mediaImageCode = _itemCodeFormatProvider.RemoveDashesInItemCode(mediaImage.Split('/').LastOrDefault());
                // Walks the alternate indexes from last to first. Each match removes the first
                // entry in newList equal to that alternate URL.
                for (var index = countOfAlternateImage - 1; index >= 0; index--)
                {
                    if (mediaImageCode.Equals(removeExtraImage.ElementAtOrDefault(index)))
                    {
                        var imageToBeRemoved = altImages.ElementAtOrDefault(index);
                        if (imageToBeRemoved != null)
                        {
                            newList.Remove(imageToBeRemoved);
                        }
                    }
                }
            }
        }

        return newList;
    }

    private string GenerateFallbackImageUrl(CustomColor activeColor)
    {
        // Returns null if the color has no Media or MediaItems, or if MediaItems is empty.
        var firstMediaItem = activeColor.Media?.MediaItems?.FirstOrDefault();
        // Unlike FormatItemFileName, this uses Name with only ".jpg" appended, with no "s" suffix.
        return firstMediaItem == null
            ? null
            : ValueProvider.ProductBaseImageUrl + firstMediaItem.Name + ".jpg";
    }

    /// <summary>
    /// Generates the imagery collection sources for the zoom screen from the active color.
    /// </summary>
    /// <param name="activeColor">Active color</param>
    /// <returns>IEnumerable(string)</returns>
    public override IEnumerable<string> GenerateZoomImageUrls(CustomColor activeColor)
    {
        // activeColor is not used. The result depends only on MainImageUrls from the last
        // enumerated carousel sequence, with videos removed by FilterOutVideos.
        return FilterOutVideos(MainImageUrls);
    }

    /// <summary>
    /// Generates the thumbnail imagery collection sources for the zoom screen from the active color.
    /// </summary>
    /// <param name="activeColor">Active color</param>
    /// <returns>IEnumerable(string)</returns>
    public override IEnumerable<string> GenerateZoomThumbnailImageUrls(CustomColor activeColor)
    {
        if (activeColor is null)
        {
            yield break;
        }

        // For e-vouchers, the rewritten main URLs are produced first. The media-item thumbnails
        // below are still appended after them, because there is no early exit.
        if (IsEvoucher)
        {
            foreach (var mainImageUrl in FilterOutVideos(MainImageUrls))
            {
                // Swaps the "/shotview/" and "/AltItemShot/" path segments for their thumbnail
                // counterparts. URLs containing neither segment pass through unchanged.
                yield return mainImageUrl.Replace("/shotview/", "/shotview-alt/").Replace("/AltItemShot/", "/AltItemThumb/");
            }
        }

        foreach (MediaItem thumbnailMediaItem in activeColor.Media?.MediaItems ?? Enumerable.Empty<MediaItem>())
        {
            string formattedFileName = FormatItemFileName(thumbnailMediaItem);
            // Sets the media item's Name on the shared model only while the image URL is built,
            // then restores the original Name.
            var originalName = thumbnailMediaItem.Name;
            thumbnailMediaItem.Name = formattedFileName;

            var imageUrl = FormatImageUrl(thumbnailMediaItem);
            thumbnailMediaItem.Name = originalName;
            // Resizing happens only when IsAkamaiEnabled. Otherwise the formatted URL is returned
            // as is.
            yield return IsAkamaiEnabled
                ? GetResizedThumbnailImageUrl(imageUrl)
                : imageUrl;
        }
    }

    /// <summary>
    /// Generate the thumbnail path used for set items when selecting a SetItem with colors, it replaces the thumbnail url.
    /// </summary>
    /// <param name="activeColor">Active color</param>
    /// <returns>String</returns>
    public override string GenerateSetItemThumbnailUrl(CustomColor activeColor)
    {
        // The first alternate URL is used as a format string with "AltItemThumb" placed at {0}, so
        // "img/{0}/123.jpg" becomes "img/AltItemThumb/123.jpg". Without alternates it returns
        // ImageUrl, and null for a null color.
        return activeColor?.AltImageImageURLs?.FirstOrDefault() is { } thumbnailUrl
            ? string.Format(thumbnailUrl, "AltItemThumb")
            : activeColor?.ImageUrl;
    }

    private string FormatItemFileName(MediaItem mediaItem)
    {
        // The regex is case-sensitive. With Name "ab12", FileName "ab12s.jpg" or "ab12s2.jpg"
        // gives "ab12", while FileName "ab12.jpg" gives "ab12s".
        var fallbackImage = Regex.IsMatch(mediaItem.FileName, @"s\d*\.jpg$")
            ? mediaItem.Name
            : mediaItem.Name + "s";

        // ".jpg" is appended only if absent, so a Name already carrying the extension is not
        // doubled.
        return fallbackImage.Contains(".jpg")
            ? fallbackImage
            : fallbackImage + ".jpg";
    }

    /// <summary>
    /// Calls to this method are kept only in builds that define DEBUG. The method just reads the
    /// flag and discards it.
    /// </summary>
    [Conditional("DEBUG")]
    private void CheckGenerateMainImageUrls()
    {
        _ = _hasGenerateMainImageUrlsBeenCalled;
    }
}

#pragma warning restore CS0618
}
