using System.Collections.Generic;

namespace AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels
{
    /// <summary>
    /// The banner content the EPM search sends with a page: containers of regions ("roundels",
    /// "chips"...), each with the components (text, link, picture) the quick filters are made from.
    /// </summary>
    public class SearchBanner
    {
        public List<SearchBannerContainer> Containers { get; set; } = new List<SearchBannerContainer>();
    }

    public class SearchBannerContainer
    {
        public List<SearchBannerRegion> Regions { get; set; } = new List<SearchBannerRegion>();
    }

    public class SearchBannerRegion
    {
        public string Type { get; set; } = string.Empty;
        public SearchBannerContent Content { get; set; } = new SearchBannerContent();
    }

    public class SearchBannerContent
    {
        public List<SearchBannerComponent> Components { get; set; } = new List<SearchBannerComponent>();
    }

    public class SearchBannerComponent
    {
        public string Text { get; set; }
        public string AccessibilityText { get; set; }
        public string Url { get; set; }
        public string Image { get; set; }
    }
}
