using Xamarin.Forms;

namespace AlmeTix.Shared.Models.Styles
{
    /// <summary>
    /// Style of the splash screen: background, spinner image and logo image with their sizes.
    /// </summary>
    public class SplashViewControlStyle : ControlStyle
    {
        public SplashViewControlStyle(Color backgroundColor, string spinnerImageName, int spinnerImageWidth, int spinnerImageHeight,
            string logoImageName, int logoImageWidth, int logoImageHeight)
        {
            BackgroundColor = backgroundColor;
            SpinnerImageName = spinnerImageName;
            SpinnerImageWidth = spinnerImageWidth;
            SpinnerImageHeight = spinnerImageHeight;
            LogoImageName = logoImageName;
            LogoImageWidth = logoImageWidth;
            LogoImageHeight = logoImageHeight;
        }

        public Color BackgroundColor { get; }
        public string SpinnerImageName { get; }
        public int? SpinnerImageWidth { get; }
        public int? SpinnerImageHeight { get; }
        public string LogoImageName { get; }
        public int? LogoImageWidth { get; }
        public int? LogoImageHeight { get; }
    }
}
