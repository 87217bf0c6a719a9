using System;
using System.Collections.Generic;

namespace AlmeTix.Shared.CmsContent.Models
{
    /// <summary>
    /// One item of a CMS page as the CMS returns it; the subclasses are its item types. The item's
    /// own JSON is kept for modules that read more of it.
    /// </summary>
    public class CmsItem
    {
        public string OriginalJson { get; set; }
        public string ContentId { get; set; }
        public string CollectionTitle { get; set; }
        public string ModuleBgColor { get; set; }
        /// <summary>
        /// When the item is shown: from, until, and to which audience segments (none: to all).
        /// </summary>
        public DateTimeOffset? ValidFrom { get; set; }
        public DateTimeOffset? ValidTo { get; set; }
        public List<string> MasIds { get; set; }
    }

    /// <summary>
    /// Content the app draws itself (on-screen advert, social bar, sale event banner...), named by
    /// ExternalContentType.
    /// </summary>
    public class CmsExternalContent : CmsItem
    {
        public string ExternalContentType { get; set; }
        public string Reference { get; set; }
        public bool IsNextAds { get; set; }
    }

    /// <summary>
    /// A picture or video with a title, texts and a link.
    /// </summary>
    public class CmsTeaser : CmsItem
    {
        public string TeaserTitle { get; set; }
        public CmsTextStyle TitleTextStyling { get; set; }
        public string KickerText { get; set; }
        public CmsTextStyle KickerTextStyling { get; set; }
        public string TeaserTextPlain { get; set; }
        public List<CmsPicture> Pictures { get; set; }
        public CmsPlayerSettings PlayerSettings { get; set; }
        public List<CmsButtonStyle> ButtonStyle { get; set; }
        public CmsTextStyle CallToActionLabelStyling { get; set; }
        public string Target { get; set; }
        public string CallToActionLabel { get; set; }
        public bool CallToActionDisabled { get; set; }
        public string AriaLabel { get; set; }
        public bool IsNextAds { get; set; }
    }

    /// <summary>
    /// Teasers shown together: as a carousel, stacked in columns, or swiped.
    /// </summary>
    public class CmsMultiTeaser : CmsItem
    {
        public List<CmsItem> Items { get; set; } = new List<CmsItem>();
        public string AspectRatio { get; set; }
        public string RadiusValue { get; set; }
        public CmsMultiTeaserTypeOfView? TypeOfView { get; set; }
        public int? StackCount { get; set; }
        public int? TeaserCount { get; set; }
        public string Margin { get; set; }
        public string Padding { get; set; }
        public string MarginForNarrowDevice { get; set; }
        public string PaddingForNarrowDevice { get; set; }
        public double? GutterPadding { get; set; }
        public double? GutterPaddingStacked { get; set; }
        public string VariableWidthValue { get; set; }
    }

    /// <summary>
    /// Service teasers that rotate on their own, horizontally or (Vertical = 1) vertically.
    /// </summary>
    public class CmsMultiCarousel : CmsItem
    {
        public List<CmsItem> Items { get; set; } = new List<CmsItem>();
        public int? Vertical { get; set; }
        public int? AutoplayTime { get; set; }
        public int? TransitionTime { get; set; }
    }

    public class CmsBrandAnimator : CmsItem
    {
    }

    /// <summary>
    /// Link buttons laid out in columns or stacked.
    /// </summary>
    public class CmsButtonList : CmsItem
    {
        public CmsButtonListView? ButtonListView { get; set; }
        public int? ButtonListColumn { get; set; }
        public string Margin { get; set; }
        public string Padding { get; set; }
        public string MarginForNarrowDevice { get; set; }
        public string PaddingForNarrowDevice { get; set; }
        public double? GutterPadding { get; set; }
        public double? GutterPaddingStacked { get; set; }
    }

    public class CmsText : CmsItem
    {
    }

    /// <summary>
    /// A text's styling from the CMS: weight as a CSS number (400 regular, 700 bold) and font
    /// family list.
    /// </summary>
    public class CmsTextStyle
    {
        public int? FontWeight { get; set; }
        public string FontFamily { get; set; }
    }

    public class CmsButtonStyle
    {
        public string ButtonStyleName { get; set; }
        public double? ButtonBorderWidth { get; set; }
        public string ButtonBorderColour { get; set; }
        public string ButtonBackgroundColour { get; set; }
        public string ButtonTextColour { get; set; }
        public double? ButtonCornerRadius { get; set; }
        public bool? ButtonTextUnderline { get; set; }
    }

    public class CmsPicture
    {
        public string Url { get; set; }
        public List<CmsTransformation> Transformations { get; set; }
        public string Alt { get; set; }
        public string MimeType { get; set; }
        public int? Height { get; set; }
        public int? Width { get; set; }
    }

    /// <summary>
    /// A crop of a picture at a ratio, with the URL for each width it is served at.
    /// </summary>
    public class CmsTransformation
    {
        public string Name { get; set; }
        public int RatioWidth { get; set; }
        public int RatioHeight { get; set; }
        public Dictionary<string, string> LinksForWidth { get; set; }
    }

    public class CmsPlayerSettings
    {
        public string VideoUrl { get; set; }
        public string PosterPictureUrl { get; set; }
        public bool AutoPlay { get; set; }
        public bool Loop { get; set; }
        public bool Muted { get; set; }
        public bool HideControls { get; set; }
    }
}
