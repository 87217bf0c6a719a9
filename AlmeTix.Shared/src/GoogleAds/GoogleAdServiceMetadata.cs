using AlmeTix.Shared.Providers;

namespace AlmeTix.Shared.GoogleAds
{
    /// <summary>
    /// Targeting values taken from the client session: the shop's visitor id as the publisher
    /// provided id, and the selected country and language. They are re-read by Refresh once the
    /// session's values have changed.
    /// </summary>
    public class GoogleAdServiceMetadata : IGoogleAdServiceMetadata
    {
        private readonly IClientSession _clientSession;

        public GoogleAdServiceMetadata(IClientSession clientSession)
        {
            _clientSession = clientSession;
            Refresh();
        }

        public string PublisherProvidedId { get; private set; }
        public string AdvertCountry { get; private set; }
        public string AdvertLanguage { get; private set; }

        public bool NeedsRefreshing =>
            PublisherProvidedId != VisitorId || AdvertCountry != CountryCode || AdvertLanguage != LanguageCode;

        private string VisitorId => _clientSession.CurrentSession?.VisitorId;
        private string CountryCode => _clientSession.Country?.CountryCode;
        private string LanguageCode => _clientSession.SelectedLanguageCode;

        public void Refresh()
        {
            PublisherProvidedId = VisitorId;
            AdvertCountry = CountryCode;
            AdvertLanguage = LanguageCode;
        }
    }
}
