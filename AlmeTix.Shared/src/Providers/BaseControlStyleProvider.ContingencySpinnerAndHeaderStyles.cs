using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers
{
    public partial class BaseControlStyleProvider
    {
        //-----------Contingency-------------

        protected virtual LabelControlStyle GetContingencyTitleLargeLabelStyle()
        {
            return GetContingencyLabelStyle(ValvaVexFontWeight.Medium, 24);
        }

        protected virtual LabelControlStyle GetContingencyTitleLabelStyle()
        {
            var style = GetContingencyLabelStyle(ValvaVexFontWeight.Regular, 16);
            style.TextCase = TextCaseRequest.ForceCaps;
            return style;
        }

        protected virtual LabelControlStyle GetContingencyParagraph1LabelStyle()
        {
            return GetContingencyLabelStyle(ValvaVexFontWeight.Light, 14);
        }

        /// <summary>
        /// "Medium" is the size (16), not the weight.
        /// </summary>
        protected virtual LabelControlStyle GetContingencyParagraph1MediumLabelStyle()
        {
            return GetContingencyLabelStyle(ValvaVexFontWeight.Light, 16);
        }

        protected virtual LabelControlStyle GetContingencyParagraph2LabelStyle()
        {
            return GetContingencyLabelStyle(ValvaVexFontWeight.Light, 14);
        }

        protected virtual LabelControlStyle GetContingencyFooterLabelStyle()
        {
            return GetContingencyLabelStyle(ValvaVexFontWeight.Light, 12);
        }

        protected virtual LoadingSpinnerControlStyle GetBlackLoadingSpinnerStyle()
        {
            return GetLoadingSpinnerStyle("dark", "grey", 12);
        }

        protected virtual LoadingSpinnerControlStyle GetWhiteLoadingSpinnerStyle()
        {
            return GetLoadingSpinnerStyle("white", "white", 9);
        }

        protected virtual LoadingSpinnerControlStyle GetGreyLoadingSpinnerStyle()
        {
            return GetLoadingSpinnerStyle("dark", "grey", 12);
        }

        /// <summary>
        /// A ring turning around the logo. Android names the art as its drawables are named and
        /// sizes it from the layout; iOS puts the 40 by 40 ring and 16 by 16 logo in the padding.
        /// </summary>
        private LoadingSpinnerControlStyle GetLoadingSpinnerStyle(string androidShade, string iosShade, double iosPadding)
        {
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new LoadingSpinnerControlStyle(null, $"loading_spinner_ring_{androidShade}", 0, 0,
                        $"loading_spinner_logo_{androidShade}", 0, 0, null, null);
                case PlatformType.iOS:
                    return new LoadingSpinnerControlStyle(new Thickness(iosPadding), $"loading-spinner-ring-{iosShade}@3x.png", 40, 40,
                        $"loading-spinner-logo-next-{iosShade}@3x.png", 16, 16, null, null);
            }

            return null;
        }

        /// <summary>
        /// The splash: black, the spinner turning at 200 by 200 around a 126 by 36 logo on Android
        /// (its drawables), 234 by 234 and 147 by 42 on iOS.
        /// </summary>
        protected virtual SplashViewControlStyle GetSplashViewStyle()
        {
            switch (PlatformType)
            {
                case PlatformType.Android:
                    return new SplashViewControlStyle(Color.Black, "splash_spinner", 200, 200, "splash_logo", 126, 36);
                case PlatformType.iOS:
                    return new SplashViewControlStyle(Color.Black, "splash-spinner-next@3x.png", 234, 234, "splash-logo-next@3x.png", 147, 42);
            }

            return null;
        }

        /// <summary>
        /// The app header: the logo on the left, 85 by 55 on Android and 68 by 19.2 on iOS, white on
        /// black on Android and the inverse on iOS; Android's bag spins the white ring, iOS shows
        /// its spinner below the hamburger.
        /// </summary>
        protected virtual AppHeaderViewStyle GetAppHeaderViewStyle()
        {
            var android = PlatformType == PlatformType.Android;
            return new AppHeaderViewStyle(
                AppHeaderLogoAlignment.Left,
                android ? new Size(85, 55) : PlatformType == PlatformType.iOS ? new Size(68, 19.2) : default,
                android ? Color.Black : Color.White,
                android ? Color.White : Color.Black,
                android ? "loading_spinner_ring_white" : null,
                showIOSSpinnerBelowHamburger: PlatformType == PlatformType.iOS);
        }

        /// <summary>
        /// The tab bar is black on every platform.
        /// </summary>
        protected virtual TabBarControlStyle GetTabBarStyle()
        {
            return new TabBarControlStyle { BackgroundColor = Color.Black };
        }

        /// <summary>
        /// The search bar's hint, in the secondary text colour.
        /// </summary>
        protected virtual LabelControlStyle GetNMLSearchPlaceholderLabelStyle()
        {
            return GetLabelStyle(ValvaVexFontWeight.Regular, 14, ColorResources.TextSecondaryColor);
        }

        /// <summary>
        /// A product page's size or colour chip: white, with a thin border and rounded corners.
        /// </summary>
        protected virtual ViewControlStyle GetProductChipTextCellNormalStyle()
        {
            return new ViewControlStyle(backgroundColour: Color.White, borderWidths: new Thickness(1), cornerRadius: new CornerRadius(4), borderColour: ColorResources.ActionEnabledBorderColor);
        }

        private LabelControlStyle GetContingencyLabelStyle(ValvaVexFontWeight fontWeight, float fontSize)
        {
            var style = GetLabelStyle(fontWeight, fontSize, ColorResources.TextPrimaryColor);
            style.TextAlignment = TextAlignment.Center;
            return style;
        }
    }
}
