using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Services
{
    /// <summary>
    /// Answers whether a feature is on from the lists the app loads: the content configuration's
    /// inclusions and exclusions, the features Monetate turns on, and LaunchDarkly's enabled and
    /// disabled lists. Local overrides win over all of them, then LaunchDarkly, then the
    /// configuration's exclusions; a feature is on when any source includes it. Keys are
    /// compared without regard to case. The lists are those loaded for the session's country, so
    /// a countryCode passed in does not change the answer.
    /// </summary>
    public class FeatureService : IFeatureSetupService
    {
        private readonly object _lock = new object();
        private HashSet<string> _configInclusions = NewSet();
        private HashSet<string> _configExclusions = NewSet();
        private HashSet<string> _monetateInclusions = NewSet();
        private HashSet<string> _launchDarklyEnabled = NewSet();
        private HashSet<string> _launchDarklyDisabled = NewSet();
        private HashSet<string> _overrideEnabled = NewSet();
        private HashSet<string> _overrideDisabled = NewSet();

        private static HashSet<string> NewSet(IEnumerable<string> keys = null) =>
            new HashSet<string>((keys ?? Enumerable.Empty<string>()).Where(k => !string.IsNullOrEmpty(k)), StringComparer.OrdinalIgnoreCase);

        public bool IsFeatureActive(string featureKey, string countryCode = null)
        {
            if (string.IsNullOrEmpty(featureKey))
            {
                return false;
            }

            lock (_lock)
            {
                if (_overrideEnabled.Contains(featureKey)) return true;
                if (_overrideDisabled.Contains(featureKey)) return false;
                if (_launchDarklyEnabled.Contains(featureKey)) return true;
                if (_launchDarklyDisabled.Contains(featureKey)) return false;
                if (_configExclusions.Contains(featureKey)) return false;
                return _configInclusions.Contains(featureKey) || _monetateInclusions.Contains(featureKey);
            }
        }

        public void UpdateFromConfig(IEnumerable<string> featureInclusions, IEnumerable<string> featureExclusions)
        {
            lock (_lock)
            {
                _configInclusions = NewSet(featureInclusions);
                _configExclusions = NewSet(featureExclusions);
            }
        }

        public void UpdateFromMonetate(IEnumerable<string> featureInclusions)
        {
            lock (_lock)
            {
                _monetateInclusions = NewSet(featureInclusions);
            }
        }

        public void UpdateFromLaunchDarkly(IReadOnlyList<string> enabledFeatures, IReadOnlyList<string> disabledFeatures)
        {
            lock (_lock)
            {
                _launchDarklyEnabled = NewSet(enabledFeatures);
                _launchDarklyDisabled = NewSet(disabledFeatures);
            }
        }

        public Task OverrideFeaturesAsync(IEnumerable<string> enabledFeatures, IEnumerable<string> disabledFeatures)
        {
            lock (_lock)
            {
                _overrideEnabled.UnionWith(NewSet(enabledFeatures));
                _overrideDisabled.UnionWith(NewSet(disabledFeatures));
                // A key overridden both ways last time keeps only its newest setting.
                _overrideEnabled.ExceptWith(NewSet(disabledFeatures));
                _overrideDisabled.ExceptWith(NewSet(enabledFeatures));
            }

            return Task.CompletedTask;
        }

        public Task ClearOverriddenFeaturesAsync()
        {
            lock (_lock)
            {
                _overrideEnabled.Clear();
                _overrideDisabled.Clear();
            }

            return Task.CompletedTask;
        }

        public bool HasOverrides
        {
            get
            {
                lock (_lock)
                {
                    return _overrideEnabled.Count > 0 || _overrideDisabled.Count > 0;
                }
            }
        }

        public bool IsOverridden(string featureKey, string countryCode = null)
        {
            if (string.IsNullOrEmpty(featureKey))
            {
                return false;
            }

            lock (_lock)
            {
                return _overrideEnabled.Contains(featureKey) || _overrideDisabled.Contains(featureKey);
            }
        }

        public IReadOnlyList<string> AllFeatureKeys
        {
            get
            {
                lock (_lock)
                {
                    return _configInclusions.Concat(_configExclusions).Concat(_monetateInclusions)
                        .Concat(_launchDarklyEnabled).Concat(_launchDarklyDisabled)
                        .Concat(_overrideEnabled).Concat(_overrideDisabled)
                        .Distinct(StringComparer.OrdinalIgnoreCase)
                        .OrderBy(k => k, StringComparer.OrdinalIgnoreCase)
                        .ToList();
                }
            }
        }
    }
}
