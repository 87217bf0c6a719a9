/*
 * Builds the style objects for the sizing-guide link and segmented switch, the bag header
 * separator, navigation cells, the scroll-to-top button, the search bar, the primary nav
 * collection and the product list labels. Most methods switch on PlatformType and return an
 * Android or iOS variant, or null for any other platform. The switch segment methods are layered:
 * each position method (single, start, mid, end) gets a newly constructed base or selected style,
 * then changes its corner radius and, when unselected, its border widths. Fonts come from
 * FontProvider by weight, and every method is protected virtual so a subclass can replace any
 * single style.
 */
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers
{
    public partial class ControlStyleProvider : IControlStyleProvider
    {
        #region Guide Styles

        /// <summary>
        /// Right-aligned medium 14 link text in the same green as the selected switch border
        /// (257f39 is rgb 37, 127, 57), with a 20-unit bottom margin. Android forces title case,
        /// while iOS leaves the text's case as given.
        /// </summary>
        protected virtual LabelControlStyle GetSizingGuideLinkStyle()
        {
            LabelControlStyle resultStyle;


            switch (PlatformType)
            {
                case PlatformType.Android:
                    resultStyle = new LabelControlStyle(font: FontProvider.GetFont(FontWeight.Medium),
                                                        fontSize: 14f, 
                                                        textColor: Color.FromRgb(37, 127, 57),
                                                        horizontalTextAlignment: TextAlignment.End,
                                                        textCaseRequest: TextCaseRequest.ForceTitleCase,
                                                        margin: new Thickness(0, 0, 0, 20));
                    break;
                case PlatformType.iOS:
                    resultStyle = new LabelControlStyle(font: FontProvider.GetFont(FontWeight.Medium),
                                                        fontSize: 14f,
                                                        textColor: Color.FromRgb(37, 127, 57),
                                                        horizontalTextAlignment: TextAlignment.End,
                                                        textCaseRequest: TextCaseRequest.Indifferent,
                                                        margin: new Thickness(0, 0, 0, 20));
                    break;
                // Platforms other than Android and iOS get no style, so callers must handle null.
                default:
                    resultStyle = null;
                    break;
            }

            return resultStyle;
        }

        #endregion

        #region BagHeader Styles

        /// <summary>
        /// Only the concrete-width flag is set here; every other setting is whatever the
        /// ViewControlStyle constructor defaults to.
        /// </summary>
        protected virtual ControlStyle GetBagHeaderBottomSeparatorViewStyle()
        {
            return new ViewControlStyle(isConcreteWidth: true);
        }

        #endregion

        #region TableView Styles

        /// <summary>
        /// Same shape as the bag header separator style, but with the concrete-width flag turned
        /// off.
        /// </summary>
        protected virtual ControlStyle GetSecondaryNavigationTableViewCellStyle()
        {
            return new ViewControlStyle(isConcreteWidth: false);
        }

        #endregion

        #region Sizing Guide Select Gallery Styles

        /// <summary>
        /// A lone segment is rounded on all four corners and keeps its full border. Setting
        /// CornerRadius relies on the base style being non-null, which holds only for Android and
        /// iOS.
        /// </summary>
        protected virtual ViewControlStyle GetSizingGuideSwitchSingleStyle(bool selected = false)
        {
            var style = selected ? GetSizingGuideSwitchSelectedStyle() : GetSizingGuideSwitchStyle();
            style.CornerRadius = new CornerRadius(5);
            return style;
        }

        /// <summary>
        /// Left end of a segmented row. CornerRadius takes top-left, top-right, bottom-left,
        /// bottom-right, so (5, 0, 5, 0) rounds only the left side. When unselected, the right
        /// border is dropped and the neighbouring segment's left border draws the shared edge
        /// instead.
        /// </summary>
        protected virtual ViewControlStyle GetSizingGuideSwitchStartStyle(bool selected = false)
        {
            var style = selected ? GetSizingGuideSwitchSelectedStyle() : GetSizingGuideSwitchStyle();
            if (!selected)
            {
                // BorderWidths is read through Value, which requires it to be set; the base style
                // always sets it to 2 on every side. For example, 2,2,2,2 becomes 2,2,0,2.
                var borders = style.BorderWidths.Value;
                style.BorderWidths = new Thickness(borders.Left, borders.Top, 0, borders.Bottom);   
            }
            style.CornerRadius = new CornerRadius(5, 0, 5, 0);
            return style;
        }

        /// <summary>
        /// Middle segments are square and keep all four borders. Their left and right edges
        /// therefore form the single 2-unit divider with the start and end segments, which drop
        /// their inner border.
        /// </summary>
        protected virtual ViewControlStyle GetSizingGuideSwitchMidStyle(bool selected = false)
        {
            var style = selected ? GetSizingGuideSwitchSelectedStyle() : GetSizingGuideSwitchStyle();
            style.CornerRadius = new CornerRadius(0);
            return style;
        }

        /// <summary>
        /// Right end of a segmented row: (0, 5, 0, 5) rounds only the top-right and bottom-right
        /// corners. When unselected, the left border is removed, so 2,2,2,2 becomes 0,2,2,2. A
        /// selected segment keeps all four borders so its green outline is closed.
        /// </summary>
        protected virtual ViewControlStyle GetSizingGuideSwitchEndStyle(bool selected = false)
        {
            var style = selected ? GetSizingGuideSwitchSelectedStyle() : GetSizingGuideSwitchStyle();
            if (!selected)
            {
                var borders = style.BorderWidths.Value;
                style.BorderWidths = new Thickness(0, borders.Top, borders.Right, borders.Bottom);
            }
            style.CornerRadius = new CornerRadius(0, 5, 0, 5);
            return style;
        }

        /// <summary>
        /// Unselected segment: white background with a 2-unit grey border, identical on both
        /// platforms. A new object is built on each call, which lets the position methods above
        /// change it without affecting other segments.
        /// </summary>
        protected virtual ViewControlStyle GetSizingGuideSwitchStyle()
        {
            ViewControlStyle resultStyle;

            switch (PlatformType)
            {
                case PlatformType.Android:
                    resultStyle = new ViewControlStyle(backgroundColor: Color.FromHex("FFFFFF"),
                                                       borderWidths: new Thickness(2),
                                                       borderColor: Color.FromHex("9e9e9e"));
                    break;
                case PlatformType.iOS:
                    resultStyle = new ViewControlStyle(backgroundColor: Color.FromHex("FFFFFF"),
                                                       borderWidths: new Thickness(2),
                                                       borderColor: Color.FromHex("9e9e9e"));
                    break;
                default:
                    resultStyle = null;
                    break;
            }

            return resultStyle;
        }

        /// <summary>
        /// Selected segment. The eight-digit hex value is read by Xamarin as ARGB, so the leading
        /// 0c gives an alpha of 12 out of 255, a faint green tint. The border uses the same green
        /// as the sizing-guide link.
        /// </summary>
        protected virtual ViewControlStyle GetSizingGuideSwitchSelectedStyle()
        {
            ViewControlStyle resultStyle;

            switch (PlatformType)
            {
                case PlatformType.Android:
                    resultStyle = new ViewControlStyle(backgroundColor: Color.FromHex("0c30a74b"),
                                                       borderWidths: new Thickness(2),
                                                       borderColor: Color.FromHex("257f39"));
                    break;
                case PlatformType.iOS:
                    resultStyle = new ViewControlStyle(backgroundColor: Color.FromHex("0c30a74b"),
                                                       borderWidths: new Thickness(2),
                                                       borderColor: Color.FromHex("257f39"));
                    break;
                default:
                    resultStyle = null;
                    break;
            }

            return resultStyle;
        }

        /// <summary>
        /// Segment button text: medium weight, 14, centred, black and forced to capitals, the same
        /// on both platforms.
        /// </summary>
        protected virtual ButtonControlStyle GetSizingGuideSwitchButton()
        {
            ButtonControlStyle resultStyle;

            switch (PlatformType)
            {
                case PlatformType.Android:
                    resultStyle = new ButtonControlStyle(font: FontProvider.GetFont(FontWeight.Medium),
                                                         fontSize: 14,
                                                         horizontalAlignment: TextAlignment.Center,
                                                         textColor: Color.Black,
                                                         textCaseRequest: TextCaseRequest.ForceCaps);
                    break;
                case PlatformType.iOS:
                    resultStyle = new ButtonControlStyle(font: FontProvider.GetFont(FontWeight.Medium),
                                                         fontSize: 14,
                                                         horizontalAlignment: TextAlignment.Center,
                                                         textColor: Color.Black,
                                                         textCaseRequest: TextCaseRequest.ForceCaps);
                    break;
                default:
                    resultStyle = null;
                    break;
            }

            return resultStyle;
        }

        #endregion

        #region ScrollToTopButton Styles

        /// <summary>
        /// Only the borderless flag is set, explicitly to false; other button settings keep the
        /// constructor defaults.
        /// </summary>
        protected virtual ButtonControlStyle GetScrollToTopButton()
        {
            return new ButtonControlStyle(buttonBorderless: false);
        }

        #endregion

        #region NMLSearchBar Styles

        /// <summary>
        /// Corner radius 22 is the only setting for the search bar container.
        /// </summary>
        protected virtual ViewControlStyle GetNMLSearchBarViewStyle()
        {
            return new ViewControlStyle(cornerRadius: 22);
        }

        #endregion

        #region Primary Nav Collection Styles

        /// <summary>
        /// Gives the primary nav collection a minimum height of 40 without a concrete width.
        /// </summary>
        protected virtual ViewControlStyle GetPrimaryNavCollectionViewStyle()
        {
            return new ViewControlStyle(minHeight: 40,
                                        isConcreteWidth: false);
        }
        #endregion

        #region ProductsList Styles

        /// <summary>
        /// Product title: medium weight 15 on both platforms.
        /// </summary>
        protected virtual LabelControlStyle GetProductTitleLabelStyle()
        {
            LabelControlStyle resultStyle;

            switch (PlatformType)
            {
                case PlatformType.Android:
                    resultStyle = new LabelControlStyle(font: FontProvider.GetFont(FontWeight.Medium),
                                                        fontSize: 15);
                    break;
                case PlatformType.iOS:
                    resultStyle = new LabelControlStyle(font: FontProvider.GetFont(FontWeight.Medium),
                                                        fontSize: 15);
                    break;
                default:
                    resultStyle = null;
                    break;
            }

            return resultStyle;
        }

        /// <summary>
        /// Font and size are passed positionally here. The price is 15 on Android and 16 on iOS,
        /// the only size difference among the product labels.
        /// </summary>
        protected virtual LabelControlStyle GetProductPriceLabelStyle()
        {
            LabelControlStyle resultStyle;

            switch (PlatformType)
            {
                case PlatformType.Android:
                    resultStyle = new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 15);
                    break;
                case PlatformType.iOS:
                    resultStyle = new LabelControlStyle(FontProvider.GetFont(FontWeight.Medium), 16);
                    break;
                default:
                    resultStyle = null;
                    break;
            }

            return resultStyle;
        }

        /// <summary>
        /// Item number: regular weight 14 on both platforms.
        /// </summary>
        protected virtual LabelControlStyle GetProductItemNumberLabelStyle()
        {
            LabelControlStyle resultStyle;

            switch (PlatformType)
            {
                case PlatformType.Android:
                    resultStyle = new LabelControlStyle(FontProvider.GetFont(FontWeight.Regular), 14);
                    break;
                case PlatformType.iOS:
                    resultStyle = new LabelControlStyle(FontProvider.GetFont(FontWeight.Regular), 14);
                    break;
                default:
                    resultStyle = null;
                    break;
            }

            return resultStyle;
        }

        /// <summary>
        /// Rating count: regular weight 10. Android uses the same grey as the unselected switch
        /// border, while iOS uses black.
        /// </summary>
        protected virtual LabelControlStyle GetProductRatingCountLabelStyle()
        {
            LabelControlStyle resultStyle;

            switch (PlatformType)
            {
                case PlatformType.Android:
                    resultStyle = new LabelControlStyle(font: FontProvider.GetFont(FontWeight.Regular),
                                                        fontSize: 10,
                                                        textColor: Color.FromHex("9e9e9e"));
                    break;
                case PlatformType.iOS:
                    resultStyle = new LabelControlStyle(font: FontProvider.GetFont(FontWeight.Regular),
                                                        fontSize: 10,
                                                        textColor: Color.Black);
                    break;
                default:
                    resultStyle = null;
                    break;
            }

            return resultStyle;
        }

        /// <summary>
        /// Brand name: bold 16 on both platforms.
        /// </summary>
        protected virtual LabelControlStyle GetProductBrandLabelStyle()
        {
            LabelControlStyle resultStyle;

            switch (PlatformType)
            {
                case PlatformType.Android:
                    resultStyle = new LabelControlStyle(FontProvider.GetFont(FontWeight.Bold), 16);
                    break;
                case PlatformType.iOS:
                    resultStyle = new LabelControlStyle(FontProvider.GetFont(FontWeight.Bold), 16);
                    break;
                default:
                    resultStyle = null;
                    break;
            }

            return resultStyle;
        }

        /// <summary>
        /// Only Android has a case here: light weight 14 in grey. iOS falls through to default and
        /// receives null, like any other platform.
        /// </summary>
        protected virtual LabelControlStyle GetProductOriginalPriceLabelStyle()
        {
            LabelControlStyle resultStyle;

            switch (PlatformType)
            {
                case PlatformType.Android:
                    resultStyle = new LabelControlStyle(font: FontProvider.GetFont(FontWeight.Light),
                                                        fontSize: 14,
                                                        textColor: Color.FromHex("9e9e9e"));
                    break;
                default:
                    resultStyle = null;
                    break;
            }

            return resultStyle;
        }

        #endregion

    }
}
