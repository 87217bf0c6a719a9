/*
 * Turns one CMS module and the content items fed to it into a module object ready for display. The
 * constructor classifies the module by its runtime type into a module type. For multi-teasers and
 * multi-carousels it also derives an aspect ratio, either from a ratio string or from the first
 * item's picture size in its raw JSON. AddContentItem converts teasers and external content into
 * module items that share that ratio. Build then picks a specialised module for teaser,
 * service-carousel and button-list types, or falls back to a generic module that also labels each
 * item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AlmeTix.Shared.CmsContent.Context;
using AlmeTix.Shared.CmsContent.Models;
using AlmeTix.Shared.CmsContent.Module;
using AlmeTix.Shared.Controls;

namespace AlmeTix.Shared.CmsContent.Filter
{
    public class CmsModuleBuilder
    {
        /// <summary>
        /// Fallback gutter padding for multi-teaser and button-list modules when the CMS leaves it
        /// unset; the module constructors receive it unchanged.
        /// </summary>
        private const double DefaultPadding = -1;
        /// <summary>
        /// Fallback margin string for multi-teaser and button-list modules; the module constructors
        /// receive it unchanged.
        /// </summary>
        private const string DefaultMargin = "16,0";
        /// <summary>
        /// Used as the fallback for the Padding argument of multi-teaser and button-list modules.
        /// </summary>
        private const string DefaultSpacing = "8";

        /// <summary>
        /// Anchored to the whole string, so "landscape_ratio16x9" gives groups 16 and 9. The
        /// orientation word is not captured, so the ratio is used exactly as written.
        /// </summary>
        private static readonly Regex AspectRatioRegex = new Regex("^(?:portrait|landscape)_ratio(\\d+)x(\\d+)$");

        private readonly CmsItem _module;
        private readonly CmsContentContext _context;
        private readonly CmsModuleType _moduleType;
        /// <summary>
        /// Stays null for module types other than multi-teaser and multi-carousel, and when no
        /// ratio can be derived.
        /// </summary>
        private readonly AspectRatio? _aspectRatio;
        private readonly List<CmsModuleItem> _items;
        private string _modulePlacement;

        /// <summary>
        /// Counts only items that AddContentItem accepted; items of other types are dropped and do
        /// not make this true.
        /// </summary>
        public bool HasItems => _items.Count > 0;

        public CmsModuleBuilder(CmsItem module, string modulePlacement, CmsContentContext context)
        {
            _module = module;
            _context = context;
            _modulePlacement = modulePlacement;
            // Arms are tried in order, so the property patterns must stay above their plain
            // counterparts. A multi-teaser with a non-null RadiusValue becomes BabyCircularStack,
            // and a carousel whose Vertical is exactly 1 becomes VerticalService; any other
            // Vertical value gives HorizontalService.
            _moduleType = module switch
            {
                CmsExternalContent externalContent => GetExternalContentType(externalContent),
                CmsMultiTeaser { RadiusValue: { } } => CmsModuleType.BabyCircularStack,
                CmsMultiTeaser => CmsModuleType.Teaser,
                CmsTeaser => CmsModuleType.Teaser,
                CmsMultiCarousel { Vertical: 1 } => CmsModuleType.VerticalService,
                CmsMultiCarousel => CmsModuleType.HorizontalService,
                CmsBrandAnimator => CmsModuleType.BrandsAnimator,
                CmsButtonList => CmsModuleType.ButtonList,
                CmsText => CmsModuleType.Text,
                _ => CmsModuleType.Undefined
            };

            // The ratio is computed for every multi-teaser, including circular-stack ones, and is
            // passed to both the items and the built module.
            if (module is CmsMultiTeaser multiTeaser)
            {
                _aspectRatio = ExtractAspectRatio(multiTeaser);
            }

            if (module is CmsMultiCarousel multiCarousel)
            {
                // A null item list gives a null first item, which the picture helper turns into a
                // null ratio.
                var firstItem = multiCarousel.Items?.FirstOrDefault();
                _aspectRatio = TryExtractAspectRatioFromPicture(firstItem);
            }

            _items = new List<CmsModuleItem>();
        }

        /// <summary>
        /// Matching is exact and case-sensitive; a null or unknown string gives Undefined, which
        /// Build handles through the generic module.
        /// </summary>
        private static CmsModuleType GetExternalContentType(CmsExternalContent externalContent)
        {
            return externalContent.ExternalContentType switch
            {
                "OSA" => CmsModuleType.OnScreenAdvert,
                "BeInTheKnow" => CmsModuleType.BeInTheKnow,
                "KeepMeInTheLoop" => CmsModuleType.KeepMeInTheLoop,
                "Albevio" => CmsModuleType.Albevio,
                "SaleEvent" => CmsModuleType.SaleEventBanner,
                "ThreeStep" => CmsModuleType.ThreeStep,
                "SocialBar" => CmsModuleType.SocialBar,
                "CategoryBar" => CmsModuleType.CategoryBar,
                "Footer" => CmsModuleType.Footer,
                _ => CmsModuleType.Undefined
            };
        }

        /// <summary>
        /// Teasers take the module-level aspect ratio fixed in the constructor. Items that are
        /// neither teasers nor external content are ignored.
        /// </summary>
        public void AddContentItem(CmsItem item)
        {
            if (item is CmsTeaser teaser)
            {
                _items.Add(CreateItem(teaser, _aspectRatio));
            }

            if (item is CmsExternalContent externalContent)
            {
                _items.Add(CreateExternalContentItem(externalContent));
            }
        }

        /// <summary>
        /// An explicit ratio string wins over picture dimensions. A null string is matched as
        /// empty, so it fails and the method falls back to the first item's picture. Digit groups
        /// beyond the int range make int.Parse throw.
        /// </summary>
        private static AspectRatio? ExtractAspectRatio(CmsMultiTeaser multiTeaser)
        {
            var aspectRatioMatch = AspectRatioRegex.Match(multiTeaser.AspectRatio ?? string.Empty);

            if (aspectRatioMatch.Success)
            {
                return new AspectRatio(
                    int.Parse(aspectRatioMatch.Groups[1].ToString()),
                    int.Parse(aspectRatioMatch.Groups[2].ToString()));
            }

            // An empty item list makes FirstOrDefault return null, which the helper turns into a
            // null ratio.
            return TryExtractAspectRatioFromPicture(multiTeaser.Items.FirstOrDefault());
        }

        /// <summary>
        /// Reads the item's raw JSON rather than its typed properties and takes the first entry of
        /// "pictures". For example, width 1200 and height 675 give AspectRatio(1200, 675), kept
        /// unreduced. A missing item, JSON or pictures entry gives null.
        /// </summary>
        private static AspectRatio? TryExtractAspectRatioFromPicture(CmsItem firstItem)
        {
            var jsonString = firstItem?.OriginalJson;
            if (jsonString != null)
            {
                // If the JSON root is an array or a scalar, the cast gives null and the next check
                // returns null. Malformed JSON makes Json.NET throw here.
                var json = JsonConvert.DeserializeObject(jsonString) as JObject;
                if (json?["pictures"] == null)
                {
                    return null;
                }

                var pictures = json["pictures"];
                var picture = pictures?.Children().FirstOrDefault();
                if (picture != null)
                {
                    // ToString lets both numeric and numeric-string values through. A decimal such
                    // as 1200.5 fails int.TryParse, so the ratio stays null.
                    var width = picture["width"]?.ToString();
                    var height = picture["height"]?.ToString();

                    if (int.TryParse(width, out var w) && int.TryParse(height, out var h))
                    {
                        return new AspectRatio(w, h);
                    }
                }

                return null;
            }

            return null;
        }


        /// <summary>
        /// Each specialised branch needs both the classified type and the matching runtime class. A
        /// single CmsTeaser classified as Teaser, circular stacks, text, brand animators, external
        /// content and Undefined modules all fall through to the generic module at the end.
        /// </summary>
        public ICmsModule Build()
        {
            if (_moduleType == CmsModuleType.Teaser && _module is CmsMultiTeaser multiTeaser)
            {
                // The defaulted view decides only isStacked. The multiTeaserType argument below
                // receives the raw, possibly null, TypeOfView.
                var typeOfView = multiTeaser.TypeOfView ?? CmsMultiTeaserTypeOfView.Carousel;
                // Without a stack count, a stacked layout gets one column.
                var columns = multiTeaser.StackCount ?? 1;
                // teaserCount prefers the CMS value and otherwise counts the added items. For
                // example, four added teasers and no TeaserCount give 4.
                return new CmsMultiTeaserModule(
                    context: _context,
                    originalJson: _module.OriginalJson,
                    contentId: _module.ContentId,
                    teaserCount: multiTeaser.TeaserCount ?? _items.Count,
                    isStacked: typeOfView == CmsMultiTeaserTypeOfView.Stack,
                    stackColumns: columns,
                    margin: multiTeaser.Margin ?? DefaultMargin,
                    padding: multiTeaser.Padding ?? DefaultSpacing,
                    marginForNarrowDevice: multiTeaser.MarginForNarrowDevice,
                    paddingForNarrowDevice: multiTeaser.PaddingForNarrowDevice,
                    gutterPadding: multiTeaser.GutterPadding ?? DefaultPadding,
                    gutterPaddingStacked: multiTeaser.GutterPaddingStacked ?? DefaultPadding,
                    aspectRatio: _aspectRatio,
                    placement: _modulePlacement,
                    variableWidthValue: multiTeaser.VariableWidthValue,
                    collectionTitle: _module.CollectionTitle,
                    backgroundColor: _module.ModuleBgColor,
                    items: _items,
                    multiTeaserType: multiTeaser.TypeOfView);
            }

            if (_moduleType == CmsModuleType.HorizontalService && _module is CmsMultiCarousel multiCarouselForHS)
            {
                // Fallbacks when the CMS omits autoplay or transition times; the vertical branch
                // below uses the same values.
                var duration = multiCarouselForHS.AutoplayTime ?? 2;
                var transition = multiCarouselForHS.TransitionTime ?? 1;

                return new CmsHorizontalServiceModule(
                    _context,
                    _module.OriginalJson,
                    _module.ContentId,
                    duration,
                    transition,
                    _aspectRatio,
                    _modulePlacement,
                    _module.ModuleBgColor,
                    _items);
            }

            if (_moduleType == CmsModuleType.VerticalService && _module is CmsMultiCarousel multiCarouselForVS)
            {
                var duration = multiCarouselForVS.AutoplayTime ?? 2;
                var transition = multiCarouselForVS.TransitionTime ?? 1;

                return new CmsVerticalServiceModule(
                    _context,
                    _module.OriginalJson,
                    _module.ContentId,
                    duration,
                    transition,
                    _aspectRatio,
                    _modulePlacement,
                    _module.ModuleBgColor,
                    _items);
            }

            if (_moduleType == CmsModuleType.ButtonList && _module is CmsButtonList buttonList)
            {
                // A null view becomes the enum's zero value, and the list is stacked only when the
                // value equals Stack.
                var buttonListView = buttonList.ButtonListView.GetValueOrDefault();
                // Without a column count, the button list uses a single column.
                var columns = buttonList.ButtonListColumn ?? 1;

                return new CmsButtonListModule(
                    context: _context,
                    originalJson: _module.OriginalJson,
                    contentId: _module.ContentId,
                    columns: columns,
                    isStacked: buttonListView == CmsButtonListView.Stack,
                    margin: buttonList.Margin ?? DefaultMargin,
                    padding: buttonList.Padding ?? DefaultSpacing,
                    marginForNarrowDevice: buttonList.MarginForNarrowDevice,
                    paddingForNarrowDevice: buttonList.PaddingForNarrowDevice,
                    gutterPadding: buttonList.GutterPadding ?? DefaultPadding,
                    gutterPaddingStacked: buttonList.GutterPaddingStacked ?? DefaultPadding,
                    placement: _modulePlacement,
                    collectionTitle: buttonList.CollectionTitle,
                    backgroundColor: _module.ModuleBgColor,
                    items: _items);
            }

            if (_items.Count > 0)
            {
                for (var i = 0; i < _items.Count; ++i)
                {
                    // Only generic modules get these labels. For example, three items are labelled
                    // "Item 1/3", "Item 2/3" and "Item 3/3", numbered in the order they were
                    // added.
                    _items[i].AutomationId = $"Item {i + 1}/{_items.Count}";
                }
            }

            // Generic fallback: it carries the classified module type so that the consumer can
            // tell the kinds apart, and it takes no layout settings.
            return new CmsModule(
                context: _context,
                originalJson: _module.OriginalJson,
                contentId: _module.ContentId,
                moduleType: _moduleType,
                aspectRatio: _aspectRatio,
                placement: _modulePlacement,
                collectionTitle: _module.CollectionTitle,
                backgroundColor: _module.ModuleBgColor,
                items: _items);
        }

        /// <summary>
        /// Pictures stay null when the teaser has none. The aria label falls back from AriaLabel to
        /// the title, then to the plain text.
        /// </summary>
        private static CmsModuleItem CreateItem(CmsTeaser teaser, AspectRatio? aspectRatio)
        {
            var title = teaser.TeaserTitle;
            var titleStyle = teaser.TitleTextStyling;
            var kicker = teaser.KickerText;
            var kickerStyle = teaser.KickerTextStyling;
            var text = teaser.TeaserTextPlain;
            var pictures = teaser.Pictures
                ?.Select(CreatePicture)
                .ToList();
            var video = teaser.PlayerSettings != null ? CreateVideo(teaser.PlayerSettings) : null;
            // Only the first button style is used; a null or empty list gives the underline link
            // style.
            var linkStyle = teaser.ButtonStyle is { Count: > 0 }
                ? CreateItemStyle(teaser.ButtonStyle[0], teaser.CallToActionLabelStyling)
                : CmsModuleItemStyle.Underline;
            // The keyword is set only for next-ads teasers and is otherwise an empty string.
            var italicKeyword = teaser.IsNextAds ? "next Ads" : string.Empty;

            return new CmsModuleItem(
                originalJson: teaser.OriginalJson,
                contentId: teaser.ContentId,
                title: title,
                kicker: kicker,
                text: text,
                pictures: pictures,
                video: video,
                aspectRatio: aspectRatio,
                link: teaser.Target,
                callToAction: teaser.CallToActionLabel,
                callToActionDisabled: teaser.CallToActionDisabled,
                linkStyle: linkStyle,
                titleStyle: titleStyle,
                kickerStyle: kickerStyle,
                ariaLabel: teaser.AriaLabel ?? title ?? text,
                italicKeyword: italicKeyword,
                isNextAds: teaser.IsNextAds);
        }

        /// <summary>
        /// External content has no link, text or pictures here; its Reference goes into externalId
        /// for the consumer to resolve.
        /// </summary>
        private static CmsModuleItem CreateExternalContentItem(CmsExternalContent externalContent)
        {
            return new CmsModuleItem(
                originalJson: externalContent.OriginalJson,
                contentId: externalContent.ContentId,
                link: null,
                linkStyle: CmsModuleItemStyle.Default,
                externalId: externalContent.Reference,
                isNextAds: externalContent.IsNextAds);
        }

        /// <summary>
        /// A style without a name yields the underline style whatever its other fields hold.
        /// Otherwise each unset property falls back individually to the default style's value, and
        /// the font weight comes from the call-to-action label styling.
        /// </summary>
        private static CmsModuleItemStyle CreateItemStyle(CmsButtonStyle buttonStyle, CmsTextStyle ctaLabelStyling)
        {
            if (string.IsNullOrEmpty(buttonStyle.ButtonStyleName))
            {
                return CmsModuleItemStyle.Underline;
            }

            return new CmsModuleItemStyle
            {
                BorderWidth = buttonStyle.ButtonBorderWidth ?? CmsModuleItemStyle.Default.BorderWidth,
                BorderColorArgb = buttonStyle.ButtonBorderColour ?? CmsModuleItemStyle.Default.BorderColorArgb,
                BackgroundColorArgb =
                    buttonStyle.ButtonBackgroundColour ?? CmsModuleItemStyle.Default.BackgroundColorArgb,
                TextColorArgb = buttonStyle.ButtonTextColour ?? CmsModuleItemStyle.Default.TextColorArgb,
                CornerRadiusPercent =
                    buttonStyle.ButtonCornerRadius ?? CmsModuleItemStyle.Default.CornerRadiusPercent,
                TextUnderline = buttonStyle.ButtonTextUnderline ?? CmsModuleItemStyle.Default.TextUnderline,
                FontWeight = ctaLabelStyling?.FontWeight ?? CmsModuleItemStyle.Default.FontWeight,
            };
        }

        /// <summary>
        /// A null transformation list stays null instead of becoming an empty list.
        /// </summary>
        private static CmsModulePicture CreatePicture(CmsPicture picture)
        {
            return new CmsModulePicture(
                picture.Url,
                picture.Transformations?.Select(CreateOption).ToList(),
                picture.Alt,
                picture.MimeType,
                picture.Height,
                picture.Width);
        }

        private static CmsModulePictureOption CreateOption(CmsTransformation transformation)
        {
            return new CmsModulePictureOption
            {
                Name = transformation.Name,
                RatioWidth = transformation.RatioWidth,
                RatioHeight = transformation.RatioHeight,
                LinksForWidth = transformation.LinksForWidth
            };
        }

        /// <summary>
        /// Called only when the teaser's PlayerSettings is non-null, so playerSettings needs no
        /// null check here.
        /// </summary>
        private static CmsModuleVideo CreateVideo(CmsPlayerSettings playerSettings)
        {
            return new CmsModuleVideo(
                playerSettings.VideoUrl,
                playerSettings.PosterPictureUrl,
                playerSettings.AutoPlay,
                playerSettings.Loop,
                playerSettings.Muted,
                playerSettings.HideControls);
        }
    }
}
