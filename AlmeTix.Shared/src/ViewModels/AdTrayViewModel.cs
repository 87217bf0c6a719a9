using AlmeTix.Shared.GoogleAds;

namespace AlmeTix.Shared.ViewModels
{
    /// <summary>
    /// The homepage advert tray: holds the native advert the tray shows until the tray is closed.
    /// </summary>
    public class AdTrayViewModel : BaseViewModel
    {
        public IGoogleAdNativeView NativeTrayAd { get; set; }

        public void TrayClosed()
        {
            NativeTrayAd = null;
        }
    }
}
