/*
 * Builds label, button, view, table and popover style objects, each from a font weight passed to
 * FontProvider.GetFont, a point size and sometimes a colour, alignment or layout flag. Some
 * methods switch on PlatformType: Android and iOS get identical values, and any other platform
 * gets null. The table, popover and price header styles exist only for iOS and return null
 * elsewhere. Each call creates a new instance and no state is kept between calls, so a caller can
 * change the result without affecting later calls. Every method is protected virtual, so a
 * subclass can replace a single style.
 */
using Xamarin.Forms;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;

namespace AlmeTix.Shared.Providers
{
    public partial class ControlStyleProvider : IControlStyleProvider
    {
        /// <summary>
        /// Sets no TextColour, so the text colour is whatever the style's consumer uses when none
        /// is given.
        /// </summary>
        protected virtual LabelControlStyle GetPLPSectionBreakLabelStyle()
        {
            return new LabelControlStyle
            {
                FontFamily = FontProvider.GetFont(FontWeight.Regular),
                Size = 14,
            };
        }

        /// <summary>
        /// Same font weight as the section break label, but one point larger and with an explicit
        /// black text colour.
        /// </summary>
        protected virtual LabelControlStyle GetPLPTabbedFilterTitleLabelStyle()
        {
            return new LabelControlStyle
            {
                FontFamily = FontProvider.GetFont(FontWeight.Regular),
                Size = 15,
                TextColour = Color.Black,
            };
        }

        protected virtual LabelControlStyle GetPLPTabbedFilterCancelLabelStyle()
        {
            return new LabelControlStyle
            {
                FontFamily = FontProvider.GetFont(FontWeight.Medium),
                Size = 14,
                TextColour = Color.Black,
            };
        }

        /// <summary>
        /// Uses the tint colour from ColourProvider.DefaultTintColor instead of black, which sets
        /// it apart from the cancel label next to it at the same medium weight and size 14.
        /// </summary>
        protected virtual LabelControlStyle GetPLPTabbedFilterClearAllLabelStyle()
        {
            return new LabelControlStyle
            {
                FontFamily = FontProvider.GetFont(FontWeight.Medium),
                Size = 14,
                TextColour = ColourProvider.DefaultTintColor,
            };
        }

        /// <summary>
        /// Zero padding on all four sides puts the text flush against the button's edges, and
        /// TextAlignment.End pushes it to the trailing side. The white background is explicit
        /// rather than transparent, unlike the size guide button style further down.
        /// </summary>
        protected virtual ButtonControlStyle GetPLPTabbedFilterPriceResetButtonStyle()
        {
            return new ButtonControlStyle
            {
                FontFamily = FontProvider.GetFont(FontWeight.Medium),
                Size = 14,
                TextColour = ColourProvider.DefaultTintColor,
                TextAlignment = TextAlignment.End,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = 0,
                VerticalOptions = 0,
                BackgroundColour = Color.White,
            };
        }

        /// <summary>
        /// Both platform branches build the same style, so changing one without the other makes the
        /// platforms look different. Any PlatformType other than Android or iOS falls to default
        /// and gets null, so callers must handle a null style.
        /// </summary>
        protected virtual LabelControlStyle GetColourTitleLabelStyle()
        {
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LabelControlStyle
                    {
                        FontFamily = FontProvider.GetFont(FontWeight.Medium),
                        Size = 15,
                        TextColour = Color.Black
                    };
                case PlatformType.iOS:
                    return new LabelControlStyle
                    {
                        FontFamily = FontProvider.GetFont(FontWeight.Medium),
                        Size = 15,
                        TextColour = Color.Black
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same values and same null fallback as GetColourTitleLabelStyle. Nothing links the two,
        /// so each one must be edited on its own.
        /// </summary>
        protected virtual LabelControlStyle GetColourPriceLabelStyle()
        {
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LabelControlStyle
                    {
                        FontFamily = FontProvider.GetFont(FontWeight.Medium),
                        Size = 15,
                        TextColour = Color.Black
                    };
                case PlatformType.iOS:
                    return new LabelControlStyle
                    {
                        FontFamily = FontProvider.GetFont(FontWeight.Medium),
                        Size = 15,
                        TextColour = Color.Black
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// The smallest text in this class at size 10, with the text colour parsed from a hex
        /// string by Color.FromHex. Each call parses the string again.
        /// </summary>
        protected virtual LabelControlStyle GetChipLabelStyle()
        {
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LabelControlStyle
                    {
                        FontFamily = FontProvider.GetFont(FontWeight.Medium),
                        Size = 10,
                        TextColour = Color.FromHex("#515151")
                    };
                case PlatformType.iOS:
                    return new LabelControlStyle
                    {
                        FontFamily = FontProvider.GetFont(FontWeight.Medium),
                        Size = 10,
                        TextColour = Color.FromHex("#515151")
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// The transparent background lets the control behind the button show through, so only the
        /// tinted text is visible.
        /// </summary>
        protected virtual ButtonControlStyle GetCustomSizeSelectorSizeGuideButtonStyle()
        {
            return new ButtonControlStyle
            {
                FontFamily = FontProvider.GetFont(FontWeight.Medium),
                Size = 12,
                TextColour = ColourProvider.DefaultTintColor,
                BackgroundColour = Color.Transparent,
            };
        }

        /// <summary>
        /// Sets only the font and size, with no colour or background, so those values come from
        /// whatever consumes the style.
        /// </summary>
        protected virtual ButtonControlStyle GetWebViewCloseButtonStyle()
        {
            return new ButtonControlStyle
            {
                FontFamily = FontProvider.GetFont(FontWeight.Regular),
                Size = 16,
            };
        }

        /// <summary>
        /// Returns a ViewControlStyle that sets only Colour, from a hex string. Android and iOS
        /// share the value, and other platforms get null.
        /// </summary>
        protected virtual ViewControlStyle GetCountrySelectorHeaderViewStyle()
        {
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new ViewControlStyle
                    {
                        Colour = Color.FromHex("#D3D3D3"),
                    };
                case PlatformType.iOS:
                    return new ViewControlStyle
                    {
                        Colour = Color.FromHex("#D3D3D3"),
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Regular weight at size 15, one point larger than the country list rows below.
        /// </summary>
        protected virtual LabelControlStyle GetCountrySelectorHeadingLabelStyle()
        {
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LabelControlStyle
                    {
                        FontFamily = FontProvider.GetFont(FontWeight.Regular),
                        Size = 15,
                    };
                case PlatformType.iOS:
                    return new LabelControlStyle
                    {
                        FontFamily = FontProvider.GetFont(FontWeight.Regular),
                        Size = 15,
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Pairs with GetCountrySelectorListCountrySelectedLabelStyle. Both use size 14, and only
        /// the font weight differs (Regular here, Medium when selected), so the selected row stands
        /// out by weight alone.
        /// </summary>
        protected virtual LabelControlStyle GetCountrySelectorListCountryLabelStyle()
        {
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LabelControlStyle
                    {
                        FontFamily = FontProvider.GetFont(FontWeight.Regular),
                        Size = 14,
                    };
                case PlatformType.iOS:
                    return new LabelControlStyle
                    {
                        FontFamily = FontProvider.GetFont(FontWeight.Regular),
                        Size = 14,
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// The selected row keeps the unselected size and has no colour, so the Medium weight is
        /// the only visual difference.
        /// </summary>
        protected virtual LabelControlStyle GetCountrySelectorListCountrySelectedLabelStyle()
        {
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LabelControlStyle
                    {
                        FontFamily = FontProvider.GetFont(FontWeight.Medium),
                        Size = 14,
                    };
                case PlatformType.iOS:
                    return new LabelControlStyle
                    {
                        FontFamily = FontProvider.GetFont(FontWeight.Medium),
                        Size = 14
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Size 10 at regular weight, smaller than the country name it goes with.
        /// </summary>
        protected virtual LabelControlStyle GetCountrySelectorListSelectedLanguageLabelStyle()
        {
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LabelControlStyle
                    {
                        FontFamily = FontProvider.GetFont(FontWeight.Regular),
                        Size = 10,
                    };
                case PlatformType.iOS:
                    return new LabelControlStyle
                    {
                        FontFamily = FontProvider.GetFont(FontWeight.Regular),
                        Size = 10,
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Has no Android branch, unlike the switch-based methods above, so Android also gets null
        /// here. When set, TableHasHeader turns on a header row, the transparent header lets the
        /// table background show through, and ExpandSelectedSectionOnSelection is on.
        /// </summary>
        protected virtual TableControlStyle GetPriceHistoryTableStyle()
        {
            if (PlatformType == PlatformType.iOS)
            {
                return new TableControlStyle
                {
                    TableHasHeader = true,
                    HeaderBackgroundColour = Color.Transparent,
                    ExpandSelectedSectionOnSelection = true
                };
            }

            return null;
        }

        /// <summary>
        /// iOS only. Sets a transparent background and turns on HandleOutsideTap. Every other
        /// platform gets null.
        /// </summary>
        protected virtual PopoverControlStyle GetMoreViewPopoverStyle()
        {
            if (PlatformType == PlatformType.iOS)
            {
                return new PopoverControlStyle
                {
                    BackgroundColour = Color.Transparent,
                    HandleOutsideTap = true
                };
            }

            return null;
        }

        /// <summary>
        /// iOS only. Regular weight, size 16, black and start-aligned. This matches
        /// GetPriceHistoryPriceHeaderStyle exactly, so the two columns keep the same look only
        /// while both are edited together.
        /// </summary>
        protected virtual LabelControlStyle GetPriceHistoryDateHeaderStyle()
        {
            if (PlatformType == PlatformType.iOS)
            {
                return new LabelControlStyle
                {
                    FontFamily = FontProvider.GetFont(FontWeight.Regular),
                    Size = 16,
                    TextColour = Color.Black,
                    TextAlignment = TextAlignment.Start,
                };
            }

            return null;
        }

        /// <summary>
        /// Same values as GetPriceHistoryDateHeaderStyle and the same null result on non-iOS
        /// platforms.
        /// </summary>
        protected virtual LabelControlStyle GetPriceHistoryPriceHeaderStyle()
        {
            if (PlatformType == PlatformType.iOS)
            {
                return new LabelControlStyle
                {
                    FontFamily = FontProvider.GetFont(FontWeight.Regular),
                    Size = 16,
                    TextColour = Color.Black,
                    TextAlignment = TextAlignment.Start,
                };
            }

            return null;
        }
    }
}
