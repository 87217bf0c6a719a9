using Xamarin.Forms;

namespace AlmeTix.Shared.Models.Styles
{
    /// <summary>
    /// Style of the app header bar: logo placement and size, colours and the bag badge spinner.
    /// </summary>
    public class AppHeaderViewStyle : ControlStyle
    {
        public AppHeaderViewStyle(
            AppHeaderLogoAlignment headerLogoAlignment,
            Size headerLogoSizeInDips,
            Color headerBackgroundColour,
            Color headerForegroundColour,
            string androidBagLoadingSpinnerDrawable = null,
            int? searchResizeableImageMaximumHeight = null,
            float? androidBagCountTextSize = null,
            bool showIOSSpinnerBelowHamburger = false)
        {
            HeaderLogoAlignment = headerLogoAlignment;
            HeaderLogoSizeInDips = headerLogoSizeInDips;
            HeaderBackgroundColour = headerBackgroundColour;
            HeaderForegroundColour = headerForegroundColour;
            AndroidBagLoadingSpinnerDrawable = androidBagLoadingSpinnerDrawable;
            SearchResizeableImageMaximumHeight = searchResizeableImageMaximumHeight;
            AndroidBagCountTextSize = androidBagCountTextSize;
            ShowIOSSpinnerBelowHamburger = showIOSSpinnerBelowHamburger;
        }

        public AppHeaderLogoAlignment HeaderLogoAlignment { get; }
        public Size HeaderLogoSizeInDips { get; }
        public Color HeaderBackgroundColour { get; }
        public Color HeaderForegroundColour { get; }
        public string AndroidBagLoadingSpinnerDrawable { get; }
        public int? SearchResizeableImageMaximumHeight { get; }
        public float? AndroidBagCountTextSize { get; }
        public bool ShowIOSSpinnerBelowHamburger { get; }
    }
}
