/*
 * Wraps the Firebase Remote Config singleton for shared code. It exposes initialisation, a
 * combined fetch-and-activate, key listing by prefix, the last fetch status mapped to a shared
 * enum, and bool or string reads. Each read turns any exception into null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using Android.Gms.Extensions;
using Android.Runtime;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;
using Firebase.RemoteConfig;

namespace AlmeTix.Android.Services
{
    public class FirebaseRemoteConfigService : IFirebaseRemoteConfigService
    {
        public async Task InitAsync(int debugMinimumFetchInterval)
        {
            await FirebaseRemoteConfig.Instance.EnsureInitialized();
        }

        public async Task FetchAsync()
        {
            // Fetching and activating in one step means newly fetched values can be read as soon
            // as this await completes.
            await FirebaseRemoteConfig.Instance.FetchAndActivate();
        }

        public IReadOnlyList<string> PrefixedKeys(string prefix)
        {
            var keys = FirebaseRemoteConfig.Instance.GetKeysByPrefix(prefix);
            // Callers always get a list back: a null key set becomes an empty array.
            if (keys == null)
                return Array.Empty<string>();

            return keys.ToList();
        }

        public FirebaseRemoteConfigFetchStatus LastFetchStatus
        {
            get
            {
                var lastStatus = FirebaseRemoteConfig.Instance.Info.LastFetchStatus;

                return ToFirebaseRemoteConfigFetchStatus(lastStatus);
            }
        }

        /// <summary>
        /// Maps Firebase's integer status codes onto the shared enum; any code not listed here
        /// becomes Unknown.
        /// </summary>
        private FirebaseRemoteConfigFetchStatus ToFirebaseRemoteConfigFetchStatus(int lastFetchStatus) =>
            lastFetchStatus switch
            {
                FirebaseRemoteConfig.LastFetchStatusSuccess => FirebaseRemoteConfigFetchStatus.Success,
                FirebaseRemoteConfig.LastFetchStatusNoFetchYet => FirebaseRemoteConfigFetchStatus.NoFetchYet,
                FirebaseRemoteConfig.LastFetchStatusFailure => FirebaseRemoteConfigFetchStatus.Failure,
                FirebaseRemoteConfig.LastFetchStatusThrottled => FirebaseRemoteConfigFetchStatus.Throttled,
                _ => FirebaseRemoteConfigFetchStatus.Unknown
            };

        /// <summary>
        /// A nullable return lets callers tell a read that threw (null) apart from a real false
        /// value.
        /// </summary>
        public bool? GetBool(string key)
        {
            try
            {
                return FirebaseRemoteConfig.Instance.GetBoolean(key);

            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Returns null only when the Firebase call throws; otherwise it returns whatever Firebase
        /// returns.
        /// </summary>
        public string GetString(string key)
        {
            try
            {
                return FirebaseRemoteConfig.Instance.GetString(key);
            }
            catch
            {

            }

            return null;
        }
    }
}
