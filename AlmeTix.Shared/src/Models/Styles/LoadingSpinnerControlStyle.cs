using Xamarin.Forms;

namespace AlmeTix.Shared.Models.Styles
{
    /// <summary>
    /// Style of the loading spinner: a ring image turning around a logo image.
    /// </summary>
    public class LoadingSpinnerControlStyle : ControlStyle
    {
        public LoadingSpinnerControlStyle(Thickness? padding, string spinnerResource, int spinnerWidth, int spinnerHeight,
            string logoResource, int logoWidth, int logoHeight, Color? resourceReplacementColor, float? tickReplacementStartAngle)
        {
            Padding = padding;
            SpinnerImageName = spinnerResource;
            SpinnerWidth = spinnerWidth;
            SpinnerHeight = spinnerHeight;
            LogoImageName = logoResource;
            LogoWidth = logoWidth;
            LogoHeight = logoHeight;
            ResourceReplacementColor = resourceReplacementColor;
            TickReplacementStartAngle = tickReplacementStartAngle;
        }

        public Thickness? Padding { get; }
        public string SpinnerImageName { get; }
        public int SpinnerWidth { get; }
        public int SpinnerHeight { get; }
        public string LogoImageName { get; }
        public int LogoWidth { get; }
        public int LogoHeight { get; }
        public Color? ResourceReplacementColor { get; }
        public float? TickReplacementStartAngle { get; }
        public Thickness Margin { get; set; }
    }
}
