using AlmeTix.Shared.GoogleAds;

namespace AlmeTix.Shared.ViewModels
{
    /// <summary>
    /// View model of the homepage ad tray: holds the tray's native advert while the tray is open.
    /// </summary>
    public class AdTrayViewModel
    {
        public IGoogleAdNativeView NativeTrayAd { get; set; }

        /// <summary>
        /// A closed tray is not shown again, so its advert is let go.
        /// </summary>
        public void TrayClosed() => NativeTrayAd = null;
    }
}
