using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.CmsContent.Models;
using AlmeTix.Shared.Controls;

namespace AlmeTix.Shared.CmsContent.Module
{
    /// <summary>
    /// One item of a CMS module as the storefront shows it: a teaser's texts, pictures or video,
    /// its link and call to action, or the id of external content the app draws itself.
    /// </summary>
    public class CmsModuleItem
    {
        public CmsModuleItem(
            string originalJson,
            string contentId,
            string link,
            CmsModuleItemStyle linkStyle,
            string title = null,
            string kicker = null,
            string text = null,
            IReadOnlyList<CmsModulePicture> pictures = null,
            CmsModuleVideo video = null,
            AspectRatio? aspectRatio = null,
            string callToAction = null,
            bool callToActionDisabled = false,
            CmsTextStyle titleStyle = null,
            CmsTextStyle kickerStyle = null,
            string ariaLabel = null,
            string italicKeyword = null,
            bool isNextAds = false,
            string externalId = null)
        {
            OriginalJson = originalJson;
            ContentId = contentId;
            Link = link;
            LinkStyle = linkStyle;
            TeaserTitle = title;
            KickerText = kicker;
            Text = text;
            Pictures = pictures ?? new List<CmsModulePicture>();
            Video = video;
            AspectRatio = aspectRatio;
            CallToActionLabel = callToAction;
            CallToActionDisabled = callToActionDisabled;
            TitleTextStyling = titleStyle;
            KickerTextStyling = kickerStyle;
            AccessibilityText = ariaLabel;
            ItalicKeyword = italicKeyword;
            IsNextAds = isNextAds;
            ExternalId = externalId;
        }

        public string OriginalJson { get; }
        public string ContentId { get; }
        public string Link { get; }
        public CmsModuleItemStyle LinkStyle { get; }
        public string TeaserTitle { get; set; }
        public string KickerText { get; set; }
        public string Text { get; }
        public IReadOnlyList<CmsModulePicture> Pictures { get; }

        /// <summary>
        /// The picture shown: the first of Pictures.
        /// </summary>
        public CmsModulePicture Picture => Pictures.FirstOrDefault();

        public CmsModuleVideo Video { get; }
        public AspectRatio? AspectRatio { get; }
        public string CallToActionLabel { get; }
        public bool CallToActionDisabled { get; }

        /// <summary>
        /// The call to action shows when it has a label and is not disabled.
        /// </summary>
        public bool CallToActionVisible => !CallToActionDisabled && !string.IsNullOrEmpty(CallToActionLabel);

        public CmsTextStyle TitleTextStyling { get; }
        public CmsTextStyle KickerTextStyling { get; }
        public string AccessibilityText { get; }
        public string ItalicKeyword { get; }
        public bool IsNextAds { get; }
        public string ExternalId { get; }
        public string AutomationId { get; set; }
    }

    /// <summary>
    /// How a teaser's link is drawn: underlined text, or a button with border, colours and
    /// corner radius.
    /// </summary>
    public class CmsModuleItemStyle
    {
        public static readonly CmsModuleItemStyle Default = new CmsModuleItemStyle
        {
            BorderWidth = 0,
            BorderColorArgb = "#00000000",
            BackgroundColorArgb = "#00000000",
            TextColorArgb = "#FF000000",
            CornerRadiusPercent = 0,
            TextUnderline = false,
            FontWeight = 400,
        };

        public static readonly CmsModuleItemStyle Underline = new CmsModuleItemStyle
        {
            BorderWidth = Default.BorderWidth,
            BorderColorArgb = Default.BorderColorArgb,
            BackgroundColorArgb = Default.BackgroundColorArgb,
            TextColorArgb = Default.TextColorArgb,
            CornerRadiusPercent = Default.CornerRadiusPercent,
            TextUnderline = true,
            FontWeight = Default.FontWeight,
        };

        public double BorderWidth { get; set; }
        public string BorderColorArgb { get; set; }
        public string BackgroundColorArgb { get; set; }
        public string TextColorArgb { get; set; }
        public double CornerRadiusPercent { get; set; }
        public bool TextUnderline { get; set; }
        public int FontWeight { get; set; }
    }

    public class CmsModulePicture
    {
        public CmsModulePicture(string url, IReadOnlyList<CmsModulePictureOption> options, string alt, string mimeType, int? height, int? width)
        {
            Url = url;
            Options = options ?? new List<CmsModulePictureOption>();
            Alt = alt;
            MimeType = mimeType;
            Height = height;
            Width = width;
        }

        public string Url { get; }
        public IReadOnlyList<CmsModulePictureOption> Options { get; }
        public string Alt { get; }
        public string MimeType { get; }
        public int? Height { get; }
        public int? Width { get; }
    }

    public class CmsModulePictureOption
    {
        public string Name { get; set; }
        public int RatioWidth { get; set; }
        public int RatioHeight { get; set; }
        public Dictionary<string, string> LinksForWidth { get; set; }
    }

    public class CmsModuleVideo
    {
        public CmsModuleVideo(string videoUrl, string posterPictureUrl, bool autoPlay, bool loop, bool muted, bool hideControls)
        {
            VideoUrl = videoUrl;
            PosterPictureUrl = posterPictureUrl;
            AutoPlay = autoPlay;
            Loop = loop;
            Muted = muted;
            HideControls = hideControls;
        }

        public string VideoUrl { get; }
        public string PosterPictureUrl { get; }
        public bool AutoPlay { get; }
        public bool Loop { get; }
        public bool Muted { get; }
        public bool HideControls { get; }
    }
}
