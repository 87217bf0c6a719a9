/*
 * Creates ad requests and exposes the shared metadata that goes with them, which reports
 * NeedsRefreshing and offers Refresh.
 */
using System.Collections.Generic;

namespace AlmeTix.Shared.GoogleAds
{
    public interface IGoogleAdService
    {
        IGoogleAdServiceMetadata Metadata { get; }
        void Initialise();
        /// <summary>
        /// requestData and customTargets default to null, so a request can be built from the ad
        /// unit id alone.
        /// </summary>
        IGoogleAdRequest CreateRequest(string adUnitId, IGoogleAdRequestData requestData = null, Dictionary<string, string> customTargets = null);
    }

    public interface IGoogleAdServiceMetadata
    {
        string PublisherProvidedId { get; }
        string AdvertCountry { get; }
        string AdvertLanguage { get; }
        bool NeedsRefreshing { get; }
        void Refresh();
    }
}
