/*
 * Builds the style objects for labels, buttons, the tab bar, the app header, the splash view and
 * loading spinners. Each protected virtual method reads the shared PlatformType, takes fonts from
 * FontProvider and colours from ColourProvider (or hard-coded colours), and returns a new style
 * instance on every call. Where a platform has no variant, a method either returns null or leaves
 * individual properties null. The methods do not depend on each other and need no call order. A
 * subclass can override any one of them to change a single style.
 */
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers
{
    public partial class ControlStyleProvider : IControlStyleProvider
    {
        /// <summary>
        /// Android gets start-aligned text and iOS gets centreOnScreen set to true; any other
        /// platform gets neither. The (TextAlignment?) and (bool?) casts give each conditional a
        /// nullable type, so that the other branch can be null.
        /// </summary>
        protected virtual LabelControlStyle GetShoppingBagEmptyLabelControlStyle()
        {
            return new LabelControlStyle(
                FontProvider.GetFont(FontWeight.Regular),
                fontSize: 14,
                fontAttributes: FontAttributes.None,
                textColor: ColourProvider.HeadingLabelTextColor,
                horizontalTextAlignment: PlatformType == PlatformType.Android
                                             ? (TextAlignment?) TextAlignment.Start
                                             : null,
                centreOnScreen: PlatformType == PlatformType.iOS
                                    ? (bool?) true
                                    : null
            );
        }

        /// <summary>
        /// The switch fills both locals on every path; the default branch leaves them null, so
        /// unknown platforms pass no size or margin.
        /// </summary>
        protected virtual LabelControlStyle GetTitleLabelControlStyle()
        {
            float? topMargin;
            float? fontSize;

            switch (PlatformType)
            {
                case PlatformType.Android:
                    topMargin = 0; // Platform: iOS tops seem to line up with Android when all other spacing is the same on Android, but we're going to force this to match iOS anyway (and stop a 'blank' for a Title label from showing a 16px margin before the next item)
                    // Android example: font size 16 with top margin 0. iOS takes size 14 and
                    // leaves the margin null.
                    fontSize = 16;
                    break;
                case PlatformType.iOS:
                    topMargin = null;
                    fontSize = 14;
                    break;
                default:
                    topMargin = null;
                    fontSize = null;
                    break;
            }

            // The text colour is always null, unlike the other labels here, which take a colour
            // from ColourProvider.
            return new LabelControlStyle(
                FontProvider.GetFont(FontWeight.Medium),
                fontSize: fontSize,
                fontAttributes: FontAttributes.None,
                textColor: null,
                horizontalTextAlignment: PlatformType == PlatformType.Android
                                             ? (TextAlignment?) TextAlignment.Start
                                             : null,
                centreOnScreen: PlatformType == PlatformType.iOS
                                    ? (bool?) true
                                    : null,
                topMargin: topMargin);
        }

        /// <summary>
        /// The same on every platform: centred 14pt regular text, with both foreground and
        /// background colours taken from ColourProvider's info-label entries.
        /// </summary>
        protected virtual LabelControlStyle GetInfoLabelControlStyle()
        {
            return new LabelControlStyle(
                FontProvider.GetFont(FontWeight.Regular),
                fontSize: 14,
                fontAttributes: FontAttributes.None,
                textColor: ColourProvider.InfoLabelTextColor,
                backgroundColor: ColourProvider.InfoLabelBackgroundColor,
                horizontalTextAlignment: TextAlignment.Center);
        }

        /// <summary>
        /// Uses the compressed medium font and forces capitals. Thickness takes left, top, right,
        /// bottom. Android gets 5 horizontal and 9 vertical, iOS swaps these to 9 and 5, and other
        /// platforms get null padding from the nested conditional.
        /// </summary>
        protected virtual ButtonControlStyle GetPrimaryPushButtonControlStyle()
        {
            return new ButtonControlStyle(
                FontProvider.GetFont(FontWeight.CompressedMedium),
                fontSize: 14,
                fontAttributes: FontAttributes.None,
                textColor: ColourProvider.PrimaryPushButtonTextColor,
                horizontalTextAlignment: TextAlignment.Center,
                increaseTapTargetVertical: null,
                increaseTapTargetHorizontal: null,
                textCase: TextCaseRequest.ForceCaps,
                padding: PlatformType == PlatformType.Android
                             ? (Thickness?) new Thickness(5, 9, 5, 9)
                             : (PlatformType == PlatformType.iOS
                                    ? (Thickness?) new Thickness(9, 5, 9, 5)
                                    : null),
                backgroundColor: ColourProvider.PrimaryPushButtonBackgroundColor,
                cornerRadius: 5
            );
        }

        /// <summary>
        /// Shares the primary push button's colours and 5pt corner radius, but uses the medium font
        /// and fixed 9/5 padding on every platform. It raises only the first character's case and
        /// passes a vertical tap-target increase of 1.6f.
        /// </summary>
        protected virtual ButtonControlStyle GetCallToActionButtonControlStyle()
        {
            return new ButtonControlStyle(
                FontProvider.GetFont(FontWeight.Medium),
                fontSize: 14,
                fontAttributes: FontAttributes.None,
                textColor: ColourProvider.PrimaryPushButtonTextColor,
                horizontalTextAlignment: TextAlignment.Center,
                increaseTapTargetVertical: 1.6f,
                increaseTapTargetHorizontal: null,
                textCase: TextCaseRequest.UpperCaseFirstCharacterOnly,
                padding: new Thickness( 9 , 5 , 9 , 5 ),
                backgroundColor: ColourProvider.PrimaryPushButtonBackgroundColor,
                cornerRadius: 5
            );
        }

        /// <summary>
        /// Every value that varies is chosen per platform. Android gets a 0.05 vertical tap-target
        /// increase, 6/3 padding, a transparent background and radius 5. iOS gets no tap-target
        /// increase, 9/2 padding, a white background and radius 4. Other platforms get null for
        /// each of these. The 1pt border and its colour apply on every platform.
        /// </summary>
        protected virtual ButtonControlStyle GetBorderedPushButtonControlStyle()
        {
            return new ButtonControlStyle(
                FontProvider.GetFont(FontWeight.Medium),
                fontSize: 12,
                fontAttributes: FontAttributes.None,
                textColor: ColourProvider.BorderedPushButtonTextColor,
                horizontalTextAlignment: TextAlignment.Center,
                increaseTapTargetVertical: PlatformType == PlatformType.Android ? (float?) 0.05 : null,
                increaseTapTargetHorizontal: null,
                textCase: TextCaseRequest.ForceCaps,
                padding: PlatformType == PlatformType.Android
                             ? (Thickness?)new Thickness(6, 3, 6, 3)
                             : (PlatformType == PlatformType.iOS
                                    ? (Thickness?)new Thickness(9, 2, 9, 2)
                                    : null),
                backgroundColor: PlatformType == PlatformType.Android
                                     ? (Color?) Color.Transparent
                                     : (PlatformType == PlatformType.iOS ? (Color?) Color.White : null),
                cornerRadius: (PlatformType == PlatformType.Android) ? 5 : ((PlatformType == PlatformType.iOS) ? 4 : (int?)null),
                borderThickness: 1,
                borderColor: ColourProvider.BorderedPushButtonBorderColor
            );
        }

        /// <summary>
        /// Sets only font, size, colour and centring. Every later constructor parameter keeps its
        /// default value, so this button has no padding, background or radius of its own.
        /// </summary>
        protected virtual ButtonControlStyle GetPrimaryLabelButtonControlStyle()
        {
            return new ButtonControlStyle(
                        FontProvider.GetFont(FontWeight.Medium),
                        fontSize: 14,
                        fontAttributes: FontAttributes.None,
                        textColor: ColourProvider.PrimaryLabelButtonTextColor,
                        horizontalTextAlignment: TextAlignment.Center);
        }

        /// <summary>
        /// A black background on every platform, set through an object initialiser rather than a
        /// constructor.
        /// </summary>
        protected virtual TabBarControlStyle GetTabBarStyle()
        {
            return new TabBarControlStyle {
                BackgroundColor = Color.Black
            };
        }

        /// <summary>
        /// Picks a logo size per platform and passes the colours, spinner and search settings
        /// positionally, so their order must follow the AppHeaderViewStyle constructor.
        /// </summary>
        protected virtual AppHeaderViewStyle GetAppHeaderViewStyle()
        {
            Xamarin.Forms.Size logoSize;
            switch (PlatformType)
            {
                case PlatformType.Android:
                    // Android's logo box is 85 by 55; iOS's is 68 by 19.2.
                    logoSize = new Xamarin.Forms.Size(85, 55);
                    break;
                case PlatformType.iOS:
                    logoSize = new Xamarin.Forms.Size(68, 19.2);
                    break;
                default:
                    // Platforms other than Android and iOS get a zero-by-zero Size.
                    logoSize = default(Xamarin.Forms.Size);
                    break;
            }
            
            Color backgroundColor = ColourProvider.AppHeaderBackgroundColor;
            Color foregroundColor = ColourProvider.AppHeaderForegroundColor;
            // Only Android names a spinner resource. iOS leaves it null and sets
            // showIOSSpinnerBelowHamburger to true instead.
            string spinner = PlatformType == PlatformType.Android ? "loadingspinnerringwhite" : null;
            // The value is always null here; a subclass override can supply a limit.
            int? searchResizeableImageMaximumHeight = null;

            return new AppHeaderViewStyle(
                AppHeaderLogoAlignment.Left,
                logoSize,
                backgroundColor,
                foregroundColor,
                spinner,
                searchResizeableImageMaximumHeight,
                showIOSSpinnerBelowHamburger: PlatformType == PlatformType.iOS);
        }

        protected virtual SplashViewControlStyle GetSplashViewStyle()
        {
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new SplashViewControlStyle(Color.Black, "splash-spinner-next@4x.png", 200, 200, "splash-logo-next@4x.png", 126, 36);
                case PlatformType.iOS:
                    return new SplashViewControlStyle(Color.Black, "splash-spinner-next@3x.png", 234, 234, "splash-logo-next@3x.png", 147, 42);
            }

            return null;
        }

        /// <summary>
        /// The text colour is a fixed hex value rather than a ColourProvider entry, so changing the
        /// colour theme does not affect it.
        /// </summary>
        protected virtual ButtonControlStyle GetAccountNameStyle()
        {
            return new ButtonControlStyle(
                FontProvider.GetFont(FontWeight.Medium),
                fontSize: 14,
                fontAttributes: FontAttributes.None,
                textColor: Color.FromHex("#212121")
            );
        }

        /// <summary>
        /// Like the account name style, this uses a fixed hex colour that is independent of
        /// ColourProvider.
        /// </summary>
        protected virtual ButtonControlStyle GetSigninButtonStyle()
        {
            return new ButtonControlStyle(
               FontProvider.GetFont(FontWeight.Medium),
               fontSize: 14,
               fontAttributes: FontAttributes.None,
               textColor: Color.FromHex("#257F39")
            );
        }

        /// <summary>
        /// Passes every argument positionally and uses a fixed HelveticaNeue descriptor instead of
        /// FontProvider. Each argument's meaning depends on the ButtonControlStyle parameter order,
        /// so reordering that constructor would silently shift them. The same hex colour is passed
        /// fourth and fourteenth, and the text case is Indifferent.
        /// </summary>
        protected virtual ButtonControlStyle GetSignoutButtonStyle()
        {
            return new ButtonControlStyle(
                new FontDescriptor("HelveticaNeue", "HelveticaNeue", "Helvetica Neue"),
                14,
                FontAttributes.None,
                Color.FromHex("1A6421"),
                null,
                null,
                null,
                TextCaseRequest.Indifferent,
                null,
                null,
                null,
                null,
                null,
                Color.FromHex("1A6421")
            );
        }

        /// <summary>
        /// Sets two different fixed colours, one for textColor and one for keyTextColor; neither
        /// comes from ColourProvider.
        /// </summary>
        protected virtual LabelControlStyle GetSignoutLabelStyle()
        {
            return new LabelControlStyle(
               FontProvider.GetFont(FontWeight.Medium),
               fontSize: 14,
               fontAttributes: FontAttributes.None,
               textColor: Color.FromHex("#257f39"),
               keyTextColor: Color.FromHex("#1a6461")
            );
        }

        /// <summary>
        /// Both platforms use the grey ring and logo files. Android passes 0 for every width and
        /// height and no padding, while iOS sizes the ring at 40 by 40 and the logo at 16 by 16,
        /// inside 12pt padding. Other platforms get null.
        /// </summary>
        protected virtual LoadingSpinnerControlStyle GetBlackLoadingSpinnerStyle()
        {
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LoadingSpinnerControlStyle(
                        padding: null,
                        spinnerResource: "loading-spinner-ring-grey@3x.png",
                        spinnerWidth: 0,
                        spinnerHeight: 0,
                        logoResource: "loading-spinner-logo-next-grey@3x.png",
                        logoWidth: 0,
                        logoHeight: 0,
                        resourceReplacementColor: null,
                        tickReplacementStartAngle: null);
                case PlatformType.iOS:
                    return new LoadingSpinnerControlStyle(
                        padding: new Thickness(12),
                        spinnerResource: "loading-spinner-ring-grey@3x.png",
                        spinnerWidth: 40,
                        spinnerHeight: 40,
                        logoResource: "loading-spinner-logo-next-grey@3x.png",
                        logoWidth: 16,
                        logoHeight: 16,
                        resourceReplacementColor: null,
                        tickReplacementStartAngle: null);
            }

            return null;
        }

        /// <summary>
        /// Has the same shape as the black spinner but uses the white files, and its iOS padding is
        /// 9 rather than 12.
        /// </summary>
        protected virtual LoadingSpinnerControlStyle GetWhiteLoadingSpinnerStyle()
        {
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LoadingSpinnerControlStyle(
                        padding: null,
                        spinnerResource: "loading-spinner-ring-white@3x.png",
                        spinnerWidth: 0,
                        spinnerHeight: 0,
                        logoResource: "loading-spinner-logo-next-white@3x.png",
                        logoWidth: 0,
                        logoHeight: 0,
                        resourceReplacementColor: null,
                        tickReplacementStartAngle: null);
                case PlatformType.iOS:
                    return new LoadingSpinnerControlStyle(
                        padding: new Thickness(9),
                        spinnerResource: "loading-spinner-ring-white@3x.png",
                        spinnerWidth: 40,
                        spinnerHeight: 40,
                        logoResource: "loading-spinner-logo-next-white@3x.png",
                        logoWidth: 16,
                        logoHeight: 16,
                        resourceReplacementColor: null,
                        tickReplacementStartAngle: null);
            }

            return null;
        }

        /// <summary>
        /// Only Android gets a style: the grey files with zero sizes, plus a Margin of 17 on the
        /// left and top set through an initialiser after construction. iOS and any other platform
        /// get null.
        /// </summary>
        protected virtual LoadingSpinnerControlStyle GetGreyLoadingSpinnerStyle()
        {

            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LoadingSpinnerControlStyle(
                        padding: null, 
                        spinnerResource: "loading-spinner-ring-grey@3x.png",
                        spinnerWidth: 0,
                        spinnerHeight: 0,
                        logoResource: "loading-spinner-logo-next-grey@3x.png",
                        logoWidth: 0,
                        logoHeight: 0,
                        resourceReplacementColor: null,
                        tickReplacementStartAngle: null)
                    { Margin = new Thickness( 17, 17 , 0 , 0), };
                // This explicit iOS null gives the same result as falling through to the final
                // return.
                case PlatformType.iOS: return null;
            }

            return null;
        }

        /// <summary>
        /// Identical to the grey spinner except that its Android margin is doubled to 34 on the
        /// left and top. iOS and other platforms get null.
        /// </summary>
        protected virtual LoadingSpinnerControlStyle GetPayLoadingSpinnerStyle()
        {

            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LoadingSpinnerControlStyle(
                        padding: null, 
                        spinnerResource: "loading-spinner-ring-grey@3x.png",
                        spinnerWidth: 0,
                        spinnerHeight: 0,
                        logoResource: "loading-spinner-logo-next-grey@3x.png",
                        logoWidth: 0,
                        logoHeight: 0,
                        resourceReplacementColor: null,
                        tickReplacementStartAngle: null)
                    { Margin = new Thickness( 34 , 34 , 0 , 0), };
                case PlatformType.iOS: return null;
            }

            return null;
        }

        /// <summary>
        /// Only iOS gets a style here: a white 48 by 48 ring with a 16 by 16 green tick logo.
        /// </summary>
        protected virtual LoadingSpinnerControlStyle GetLoadingSpinnerWithTickStyle()
        {
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return null;
                case PlatformType.iOS:
                    return new LoadingSpinnerControlStyle(
                        padding: new Thickness(16, 19),
                        spinnerResource: "loading-spinner-ring-white@3x.png",
                        spinnerWidth: 48,
                        spinnerHeight: 48,
                        logoResource: "loading-spinner-tick-green@3x.png",
                        logoWidth: 16,
                        logoHeight: 16,
                        resourceReplacementColor: Color.FromRgb(48, 167, 75),
                        tickReplacementStartAngle: 20
                    );
            }

            return null;
        }

        /// <summary>
        /// Both platforms use black, start-aligned text. Android uses the thin font at 16pt and iOS
        /// the regular font at 13pt. Any other platform gets null.
        /// </summary>
        protected virtual LabelControlStyle GetPriceHistoryPriceLabelControlStyle()
        {
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LabelControlStyle(
                           FontProvider.GetFont(FontWeight.Thin),
                           fontSize: 16,
                           fontAttributes: FontAttributes.None,
                           textColor: Color.Black,
                           horizontalTextAlignment: TextAlignment.Start
                       );
                case PlatformType.iOS:
                    return new LabelControlStyle(
                           FontProvider.GetFont(FontWeight.Regular),
                           fontSize: 13,
                           fontAttributes: FontAttributes.None,
                           textColor: Color.Black,
                           horizontalTextAlignment: TextAlignment.Start
                       );
            }

            return null;
        }
    }
}
