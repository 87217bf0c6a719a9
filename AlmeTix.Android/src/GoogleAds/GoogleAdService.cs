/*
 * Creates ad requests once the Mobile Ads SDK reports that it is ready, merging country and
 * language targeting from the metadata with any caller targets. The _initialised flag is set only
 * by OnInitializationComplete, so CreateRequest returns null until that callback marks the main
 * Mobile Ads adapter ready.
 */
using System.Collections.Generic;
using Android.Gms.Ads;
using Android.Gms.Ads.Initialization;
using AlmeTix.Shared.GoogleAds;

namespace AlmeTix.Android.GoogleAds
{
    public class GoogleAdService : Java.Lang.Object, IGoogleAdService, IOnInitializationCompleteListener
    {
        private bool _initialised;

        public IGoogleAdServiceMetadata Metadata { get; }

        public GoogleAdService(IGoogleAdServiceMetadata metadata)
        {
            Metadata = metadata;
        }

        public void Initialise()
        {
        }

        public IGoogleAdRequest CreateRequest(string adUnitId, IGoogleAdRequestData requestData = null, Dictionary<string, string> customTargets = null)
        {
            if (!_initialised)
            {
                return null;
            }

            // Refreshed for each request so the country, language and publisher id reflect the
            // current metadata.
            Metadata.Refresh();

            var customTargetingDictionary = new Dictionary<string, string>
            {
                { "country", Metadata.AdvertCountry ?? "" },
                { "language", Metadata.AdvertLanguage ?? "" }
            };

            if (customTargets != null)
            {
                foreach (var customTargetPair in customTargets)
                {
                    // Add throws ArgumentException if a caller target reuses the "country" or
                    // "language" key.
                    customTargetingDictionary.Add(customTargetPair.Key, customTargetPair.Value);
                }
            }

            return new GoogleAdRequest(adUnitId, Metadata.PublisherProvidedId, customTargetingDictionary);
        }

        public void OnInitializationComplete(IInitializationStatus initializationStatus)
        {
            foreach (var adapter in initializationStatus.AdapterStatusMap.Keys)
            {
                // Only the adapter with this class name counts, and the states of other adapters
                // are ignored.
                if (adapter == "com.google.android.gms.ads.MobileAds" && initializationStatus.AdapterStatusMap[adapter].InitializationState == AdapterStatusState.Ready)
                {
                    _initialised = true;
                    break;
                }
            }
        }
    }
}
