/*
 * Supplies concrete look-and-feel settings for individual app controls by overriding the base
 * style provider's factory methods, one per control. Each override takes a font from FontProvider,
 * colours from ColorResources and fixed sizes, margins and thicknesses, and packs them into a new
 * ViewControlStyle, ButtonControlStyle or LabelControlStyle. Several methods switch on the
 * IdiomType held by the base class, so phone and tablet layouts get different values. In those
 * methods, any other idiom yields null for the style or its padding. The class keeps no state of
 * its own; every call builds a fresh style object from the services handed to the base
 * constructor.
 */
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Services;
using Xamarin.Forms;

namespace NorvaVio.Shared.Providers
{
    /// <summary>
    /// Control style provider
    /// </summary>
    public class ControlStyleProvider : BaseControlStyleProvider
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ControlStyleProvider(IDeviceInformationService deviceInformationService, IFontProvider fontProvider, IColorResources colorResources)
            : base(deviceInformationService, fontProvider, colorResources)
        {
        }

        #endregion

        #region BaseControlStyleProvider Overrides

        /// <summary>
        /// Gets the favourites alert label view style.
        /// </summary>
        protected override ViewControlStyle GetFavouritesAlertLabelViewStyle()
        {
            // Only visibility is set. Every other property is left to the ViewControlStyle
            // constructor's defaults.
            return new ViewControlStyle(visible: true);
        }

        /// <summary>
        /// Gets the bag notification view bag button style.
        /// </summary>
        protected override ButtonControlStyle GetBagNotificationViewBagButtonStyle()
        {
            // The bag button draws its text in the bold weight at 14 points. Its emphasis comes
            // from the font descriptor, not from FontAttributes, which stays None.
            FontDescriptor fontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Bold);
            float fontSize = 14;
            FontAttributes fontAttributes = FontAttributes.None;
            int borderThickness = 1;
            // A diameter of 24 matches the primary push button further down, so both buttons get
            // the same rounding.
            int roundButtonDiameter = 24;
            // The text colour goes into the primaryColor parameter, the same slot
            // GetPrimaryPushButtonControlStyle fills with its font colour.
            Color? primaryColor = ColorResources.TextPrimaryColor;
            Color? borderColor = ColorResources.SecondaryMainColor;
            Color? backgroundColor = ColorResources.BackgroundPaperColor;

            return new ButtonControlStyle(font: fontDescriptor, fontSize: fontSize, fontAttributes: fontAttributes, primaryColor: primaryColor, backgroundColor: backgroundColor, roundButtonDiameter: roundButtonDiameter, borderThickness: borderThickness, borderColor: borderColor);
        }

        /// <summary>
        /// Gets the bag notification view style.
        /// </summary>
        protected override ViewControlStyle GetBagNotificationViewStyle()
        {
            ViewControlStyle viewControlStyle;

            // Only the phone and tablet layouts get a style. Any other idiom returns null,
            // so callers must handle a missing bag notification style.
            switch (IdiomType)
            {
                case IdiomType.Phone:
                    // The phone style is built with a 1-unit divider-coloured border on all sides
                    // and square corners. It is created with visible set to false, so the view
                    // starts hidden on phones.
                    Color? backgroundColorPhone = ColorResources.BackgroundDefaultColor;
                    Color? borderColorPhone = ColorResources.OtherDividerColor;
                    Thickness borderThickness = new Thickness(1);
                    CornerRadius cornerRadius = new CornerRadius(0);

                    viewControlStyle = new ViewControlStyle(backgroundColor: backgroundColorPhone, borderColor: borderColorPhone, borderThickness: borderThickness, cornerRadius: cornerRadius, visible: false);
                    break;
                case IdiomType.Tablet:
                    // The tablet style sets only the background colour and leaves border, corner
                    // and visibility to the constructor defaults.
                    Color? backgroundColorTablet = ColorResources.BackgroundDefaultColor;

                    viewControlStyle = new ViewControlStyle(backgroundColor: backgroundColorTablet);
                    break;
                default:
                    viewControlStyle = null;
                    break;
            }

            return viewControlStyle;
        }

        /// <summary>
        /// Gets the bag notification detail view style.
        /// </summary>
        protected override ViewControlStyle GetBagNotificationDetailViewStyle()
        {
            Color? backgroundColor = ColorResources.BackgroundPaperColor;
            // This divider colour is used on every idiom, because this method does not switch on
            // IdiomType.
            Color? bottomBorderPhone = ColorResources.OtherDividerColor;
            // The two-argument Thickness is (horizontal, vertical), so left and right are 0 and
            // top and bottom are 1. This gives rules above and below the detail area only.
            Thickness borderThickness = new Thickness(0, 1);

            return new ViewControlStyle(backgroundColor: backgroundColor, borderColor: bottomBorderPhone, borderThickness: borderThickness);
        }

        /// <summary>
        /// Gets the bag notification item added label style.
        /// </summary>
        protected override LabelControlStyle GetBagNotificationItemAddedLabelStyle()
        {
            FontDescriptor fontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Heading1);
            // A float? is used here while other methods use float. Both pass the same value to the
            // nullable fontSize parameter.
            float? fontSize = 14;
            FontAttributes fontAttributes = FontAttributes.None;
            Color? fontColor = ColorResources.TextPrimaryColor;

            // Together with the detail, price and title labels below, this keeps all bag
            // notification text in TextPrimaryColor. They differ only in weight and size: heading
            // 14 here, normal 14 for detail, heading 16 for price and title.
            return new LabelControlStyle(fontDescriptor: fontDescriptor, fontSize: fontSize, fontAttributes: fontAttributes, textColor: fontColor);
        }

        /// <summary>
        /// Gets the bag notification detail label style.
        /// </summary>
        protected override LabelControlStyle GetBagNotificationDetailLabelStyle()
        {
            FontDescriptor fontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Normal);
            float? fontSize = 14;
            FontAttributes fontAttributes = FontAttributes.None;
            Color? fontColor = ColorResources.TextPrimaryColor;

            return new LabelControlStyle(fontDescriptor: fontDescriptor, fontSize: fontSize, fontAttributes: fontAttributes, textColor: fontColor);
        }

        /// <summary>
        /// Gets the bag notification price label style.
        /// </summary>
        protected override LabelControlStyle GetBagNotificationPriceLabelStyle()
        {
            FontDescriptor fontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Heading1);
            float? fontSize = 16;
            FontAttributes fontAttributes = FontAttributes.None;
            Color? fontColor = ColorResources.TextPrimaryColor;

            return new LabelControlStyle(fontDescriptor: fontDescriptor, fontSize: fontSize, fontAttributes: fontAttributes, textColor: fontColor);
        }

        /// <summary>
        /// Gets the bag notification title label style.
        /// </summary>
        protected override LabelControlStyle GetBagNotificationTitleLabelStyle()
        {
            FontDescriptor fontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Heading1);
            float? fontSize = 16;
            FontAttributes fontAttributes = FontAttributes.None;
            Color? fontColor = ColorResources.TextPrimaryColor;

            return new LabelControlStyle(fontDescriptor: fontDescriptor, fontSize: fontSize, fontAttributes: fontAttributes, textColor: fontColor);
        }

        /// <summary>
        /// Gets the settings header title label style.
        /// </summary>
        protected override LabelControlStyle GetSettingsHeaderTitleLabelStyle()
        {
            // Only font and size are set. Text colour and attributes stay at the LabelControlStyle
            // defaults, unlike most labels in this class.
            FontDescriptor fontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Normal);
            float fontSize = 14;

            return new LabelControlStyle(fontDescriptor: fontDescriptor, fontSize: fontSize);
        }

        /// <summary>
        /// Gets the SettingsBiometricsEnableLabel label style.
        /// </summary>
        protected override LabelControlStyle GetSettingsBiometricsEnableLabelStyle()
        {
            FontDescriptor fontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Normal);
            // The enable label is 2 points larger than the header title at 14 and the description
            // at 12.
            float fontSize = 16;

            return new LabelControlStyle(fontDescriptor: fontDescriptor, fontSize: fontSize);
        }

        /// <summary>
        /// Gets the settings biometrics description label style.
        /// </summary>
        protected override LabelControlStyle GetSettingsBiometricsDescriptionLabelStyle()
        {
            FontDescriptor fontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Normal);
            float fontSize = 12;
            FontAttributes fontAttributes = FontAttributes.None;
            Color? fontColor = ColorResources.TextPrimaryColor;
            // Both the description and its link label use a 4-unit top margin and the same font,
            // size and colour. They line up and differ only by the underline on the link.
            float marginTop = 4;

            return new LabelControlStyle(fontDescriptor: fontDescriptor, fontSize: fontSize, fontAttributes: fontAttributes, textColor: fontColor, marginTop: marginTop);
        }

        /// <summary>
        /// Gets the settings biometrics description link label style.
        /// </summary>
        protected override LabelControlStyle GetSettingsBiometricsDescriptionLinkLabelStyle()
        {
            FontDescriptor fontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Normal);
            float fontSize = 12;
            FontAttributes fontAttributes = FontAttributes.None;
            Color? fontColor = ColorResources.TextPrimaryColor;
            float marginTop = 4;

            // The underline is the only visual cue separating the link from the plain description
            // text.
            return new LabelControlStyle(fontDescriptor: fontDescriptor, fontSize: fontSize, fontAttributes: fontAttributes, textColor: fontColor, marginTop: marginTop, underline: true);
        }

        /// <summary>
        /// Gets the primary push button control style.
        /// </summary>
        protected override ButtonControlStyle GetPrimaryPushButtonControlStyle()
        {
            FontDescriptor fontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Bold);
            float fontSize = 14;
            FontAttributes fontAttributes = FontAttributes.None;
            // PrimaryContrastColor is used for the text so it stands out against the
            // PrimaryMainColor background set below.
            Color? fontColor = ColorResources.PrimaryContrastColor;
            TextAlignment textAlignment = TextAlignment.Center;
            // The default of a float? is null, so no left or right margin is passed to the button
            // style.
            float? marginLeft = default;
            float? marginRight = default;
            Color? backgroundColor = ColorResources.PrimaryMainColor;
            // This is declared nullable but always holds UpperCase, so the later .Value cannot
            // throw.
            TextCaseRequest? textCaseRequest = TextCaseRequest.UpperCase;
            Thickness? padding;

            switch (IdiomType)
            {
                case IdiomType.Phone:
                    // Thickness takes (left, top, right, bottom). On phones that is 5 horizontally
                    // and 9 vertically.
                    padding = new Thickness(5, 9, 5, 9);
                    break;
                case IdiomType.Tablet:
                    // On tablets the values are swapped: 9 horizontally and 5 vertically.
                    padding = new Thickness(9, 5, 9, 5);
                    break;
                default:
                    // An unknown idiom passes null padding, so the button keeps the
                    // padding it gets from the base style or control.
                    padding = null;
                    break;
            }

            int roundButtonDiameter = 24;

            // Unlike the bag button, no border thickness or colour is passed, so the primary
            // button relies on its background colour alone.
            return new ButtonControlStyle(font: fontDescriptor, fontSize: fontSize, fontAttributes: fontAttributes, primaryColor: fontColor, textAlignment: textAlignment, marginLeft: marginLeft, marginRight: marginRight, textCaseRequest: textCaseRequest.Value, padding: padding, backgroundColor: backgroundColor, roundButtonDiameter: roundButtonDiameter);
        }

        /// <summary>
        /// Gets the plp sort filter label style.
        /// </summary>
        protected override LabelControlStyle GetPLPSortFilterLabelStyle()
        {
            // The sort/filter label uses the bold weight, while the total item count label below
            // uses normal weight at the same 14-point size.
            FontDescriptor fontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Bold);
            float fontSize = 14;
            FontAttributes fontAttributes = FontAttributes.None;
            Color? fontColor = ColorResources.TextPrimaryColor;

            return new LabelControlStyle(fontDescriptor: fontDescriptor, fontSize: fontSize, fontAttributes: fontAttributes, textColor: fontColor);
        }

        /// <summary>
        /// Gets the plp list total item count label style.
        /// </summary>
        protected override LabelControlStyle GetPLPListTotalItemCountLabelStyle()
        {
            FontDescriptor fontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Normal);
            // The f suffix makes the literal a float before it is wrapped in float?. The stored
            // value is still 14.
            float? fontSize = 14f;
            FontAttributes fontAttributes = FontAttributes.None;
            Color? fontColor = ColorResources.TextPrimaryColor;

            return new LabelControlStyle(fontDescriptor: fontDescriptor, fontSize: fontSize, fontAttributes: fontAttributes, textColor: fontColor);
        }

        /// <summary>
        /// Gets the NML title label control style.
        /// </summary>
        protected override LabelControlStyle GetNMLTitleLabelControlStyle()
        {
            LabelControlStyle labelControlStyle;

            switch (IdiomType)
            {
                case IdiomType.Phone:
                    // Both idioms use a 15-point Heading1 font in upper case. The phone title is
                    // drawn in OtherBrandBarContentColor.
                    FontDescriptor phoneFontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Heading1);
                    float phoneFontSize = 15;
                    FontAttributes phoneFontAttributes = FontAttributes.None;
                    Color? phoneFontColor = ColorResources.OtherBrandBarContentColor;
                    TextCaseRequest? phoneTextCaseRequest = TextCaseRequest.UpperCase;

                    labelControlStyle = new LabelControlStyle(fontDescriptor: phoneFontDescriptor, fontSize: phoneFontSize, fontAttributes: phoneFontAttributes, textColor: phoneFontColor, textCaseRequest: phoneTextCaseRequest.Value);
                    break;
                case IdiomType.Tablet:
                    FontDescriptor tabletFontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Heading1);
                    float tabletFontSize = 15;
                    FontAttributes tabletFontAttributes = FontAttributes.None;
                    // The tablet title uses TextPrimaryColor instead and is centred horizontally.
                    // The phone branch does not set an alignment.
                    Color? tabletFontColor = ColorResources.TextPrimaryColor;
                    TextAlignment? tabletHorizontalTextAlignment = TextAlignment.Center;
                    TextCaseRequest? tabletTextCaseRequest = TextCaseRequest.UpperCase;

                    labelControlStyle = new LabelControlStyle(fontDescriptor: tabletFontDescriptor, fontSize: tabletFontSize, fontAttributes: tabletFontAttributes, textColor: tabletFontColor, textCaseRequest: tabletTextCaseRequest.Value, horizontalTextAlignment: tabletHorizontalTextAlignment);
                    break;
                default:
                    // Idioms other than phone and tablet get no title style, so callers receive
                    // null here just as with the bag notification view.
                    labelControlStyle = null;
                    break;
            }

            return labelControlStyle;
        }

        /// <summary>
        /// Gets the NML uppercase title label control style.
        /// </summary>
        protected override LabelControlStyle GetNMLUpperCaseTitleLabelControlStyle()
        {
            LabelControlStyle labelControlStyle;

            switch (IdiomType)
            {
                case IdiomType.Phone:
                    // The arguments are positional: font, size 15, attributes and colour, with the
                    // text case given by name. Text case is TitleCase here, while
                    // GetNMLTitleLabelControlStyle uses UpperCase.
                    labelControlStyle = new LabelControlStyle(FontProvider.GetFont(ValvaVexFontWeight.Heading1), 15, FontAttributes.None, ColorResources.OtherBrandBarContentColor, textCaseRequest: TextCaseRequest.TitleCase);
                    break;
                case IdiomType.Tablet:
                    // The tablet variant adds TextAlignment.Center as a fifth positional argument,
                    // which the phone branch leaves out. It also swaps in TextPrimaryColor.
                    labelControlStyle = new LabelControlStyle(FontProvider.GetFont(ValvaVexFontWeight.Heading1), 15, FontAttributes.None, ColorResources.TextPrimaryColor, TextAlignment.Center, textCaseRequest: TextCaseRequest.TitleCase);
                    break;
                default:
                    // Any other idiom returns null, matching the behaviour of
                    // GetNMLTitleLabelControlStyle.
                    labelControlStyle = null;
                    break;
            }

            return labelControlStyle;
        }

        /// <summary>
        /// Gets the nml department title style.
        /// </summary>
        protected override LabelControlStyle GetNmlDepartmentTitleStyle()
        {
            // This method has no idiom switch, so every device gets the same 15-point upper-case
            // heading in TextPrimaryColor.
            FontDescriptor fontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Heading1);
            float? fontSize = 15;
            FontAttributes fontAttributes = FontAttributes.None;
            Color? fontColor = ColorResources.TextPrimaryColor;
            TextCaseRequest textCaseRequest = TextCaseRequest.UpperCase;

            return new LabelControlStyle(fontDescriptor: fontDescriptor, fontSize: fontSize, fontAttributes: fontAttributes, textColor: fontColor, textCaseRequest: textCaseRequest);
        }

        /// <summary>
        /// Creates the biometrics confirmation heading label style.
        /// </summary>
        protected override LabelControlStyle GetBiometricsConfirmationHeadingLabelStyle()
        {
            FontDescriptor fontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Heading1);
            float? fontSize = 14;
            FontAttributes fontAttributes = FontAttributes.None;
            Color? fontColor = ColorResources.TextPrimaryColor;

            // The four values are passed positionally as font, size, attributes and colour. The
            // details label below uses the same order with the normal weight.
            return new LabelControlStyle(fontDescriptor, fontSize, fontAttributes, fontColor);
        }

        /// <summary>
        /// Gets the biometrics confirmation details label style.
        /// </summary>
        protected override LabelControlStyle GetBiometricsConfirmationDetailsLabelStyle()
        {
            FontDescriptor fontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Normal);
            float? fontSize = 14;
            FontAttributes fontAttributes = FontAttributes.None;
            Color? fontColor = ColorResources.TextPrimaryColor;

            return new LabelControlStyle(fontDescriptor, fontSize, fontAttributes, fontColor);
        }

        /// <summary>
        /// Gets the store locator sort button style.
        /// </summary>
        protected override ButtonControlStyle GetStoreLocatorSortButtonStyle()
        {
            float? fontSize = 14;
            FontDescriptor fontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Normal);
            FontAttributes fontAttributes = FontAttributes.None;
            // The text colour is the fixed Color.Black rather than a value from ColorResources, so
            // it does not change with the colour resources.
            Color? fontColor = Color.Black;
            Color? backgroundColor = ColorResources.ActionEnabledBackgroundColor;
            int borderThickness = 1;
            Color? borderColor = ColorResources.ActionEnabledBorderColor;
            int roundButtonDiameter = 20;
            // A single-argument Thickness applies 16 to all four sides.
            Thickness padding = new Thickness(16);

            // Font, size, attributes and colour are positional, and the rest are named. A diameter
            // of 20 matches the search bar's corner radius of 20, so the two controls share the
            // same rounding.
            return new ButtonControlStyle(fontDescriptor, fontSize, fontAttributes, fontColor, padding: padding, backgroundColor: backgroundColor, roundButtonDiameter: roundButtonDiameter, borderThickness: borderThickness, borderColor: borderColor);
        }

        protected override ViewControlStyle GetStoreLocatorSearchBarStyle()
        {
            // The search bar reuses the action-enabled border and background colours of the sort
            // and header buttons, so the store locator controls match.
            Color? borderColor = ColorResources.ActionEnabledBorderColor;
            Thickness borderThickness = new Thickness(1);
            CornerRadius cornerRadius = new CornerRadius(20);

            return new ViewControlStyle(backgroundColor: ColorResources.ActionEnabledBackgroundColor, borderColor: borderColor, borderThickness: borderThickness, cornerRadius: cornerRadius);

        }

        protected override LabelControlStyle GetStoreLocatorStoreNameLabelStyle()
        {
            float? fontSize = 14;
            FontDescriptor fontDescriptor = FontProvider.GetFont(ValvaVexFontWeight.Normal);
            FontAttributes fontAttributes = FontAttributes.None;
            // A top margin of 5 separates the store name from the element above it. Like the sort
            // button, its text colour is the fixed Color.Black.
            float? marginTop = 5;

            return new LabelControlStyle(fontDescriptor: fontDescriptor, fontSize: fontSize, fontAttributes: fontAttributes, textColor: Color.Black, marginTop: marginTop);
        }

        protected override ButtonControlStyle GetStoreLocatorHeaderButtonStyle()
        {
            Color? borderColor = ColorResources.ActionEnabledBorderColor;
            int borderThickness = 1;
            Color? backgroundColor = ColorResources.ActionEnabledBackgroundColor;
            int roundButtonDiameter = 20;

            // No font, size or text colour is passed. This style only sets the button's frame and
            // fill.
            return new ButtonControlStyle(backgroundColor: backgroundColor, roundButtonDiameter: roundButtonDiameter, borderThickness: borderThickness, borderColor: borderColor);

        }

        protected override ButtonControlStyle GetStoreLocatorHeaderButtonSelectedStyle()
        {
            // The selected state swaps the border to PrimaryMainColor and the fill to
            // PrimaryShades4pColor, keeping the 1-unit border. No roundButtonDiameter is passed,
            // so that value comes from the ButtonControlStyle defaults rather than the 20 used for
            // the unselected state.
            Color? borderColor = ColorResources.PrimaryMainColor;
            int borderThickness = 1;
            Color? backgroundColor = ColorResources.PrimaryShades4pColor;

            return new ButtonControlStyle(backgroundColor: backgroundColor, borderThickness: borderThickness, borderColor: borderColor);

        }


        protected override ButtonControlStyle GetStoreLocatorLocateMeButtonStyle()
        {
            Color? backgroundColor = ColorResources.BackgroundPaperColor;
            int borderThickness = 1;
            Color? borderColor = ColorResources.ActionEnabledBorderColor;
            // The locate-me button uses a diameter of 22 and the paper background, rather than the
            // action-enabled background of the other store locator buttons.
            int roundButtonDiameter = 22;

            return new ButtonControlStyle(backgroundColor: backgroundColor, roundButtonDiameter: roundButtonDiameter, borderThickness: borderThickness, borderColor: borderColor);
        }
        protected override ViewControlStyle GetInboxCellImageView()
        {
            // The inbox image is capped at 90 high by 60 wide, a 3:2 portrait bound. Only maximum
            // sizes are set, so smaller images are not enlarged by this style.
            float? maximumHeightRequest = 90;
            float? maximumWidthRequest = 60;

            return new ViewControlStyle(maximumHeightRequest: maximumHeightRequest, maximumWidthRequest: maximumWidthRequest);
        }
        #endregion
    }
}
