using System.Collections.Generic;

namespace AlmeTix.Shared.LingeriePass
{
    /// <summary>
    /// Lingerie pass settings from the app configuration.
    /// </summary>
    public class LingeriePassConfig
    {
        public string PageTitle { get; set; }

        /// <summary>
        /// Start of every search URL: BaseUrl + "/" + a style's SearchUrl + "_size-" + band + cup.
        /// </summary>
        public string BaseUrl { get; set; }

        public string PhoneBannerUrl { get; set; }

        public string PadPortraitBannerUrl { get; set; }

        public string PadLandscapeBannerUrl { get; set; }

        public List<string> BandSizes { get; set; }

        public List<string> CupSizes { get; set; }

        public List<LingeriePassLifestyle> Lifestyles { get; set; }
    }
}
