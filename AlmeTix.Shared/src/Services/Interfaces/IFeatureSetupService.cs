/*
 * Extends the feature check with updates from config inclusions and exclusions, from Monetate
 * inclusions only, and from LaunchDarkly enabled and disabled lists. It also adds async overrides
 * with a HasOverrides flag, per-key override checks and the list of all feature keys.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Services.Interfaces
{
	// Setup features from various sources
	public interface IFeatureSetupService : IFeatureService
    {
		void UpdateFromConfig(IEnumerable<string> featureInclusions, IEnumerable<string> featureExclusions);

		void UpdateFromMonetate(IEnumerable<string> featureInclusions);

		void UpdateFromLaunchDarkly(IReadOnlyList<string> enabledFeatures, IReadOnlyList<string> disabledFeatures);

		Task OverrideFeaturesAsync(IEnumerable<string> enabledFeatures, IEnumerable<string> disabledFeatures);

		Task ClearOverriddenFeaturesAsync();

		bool HasOverrides { get; }

		bool IsOverridden(string featureKey, string countryCode = null);

		IReadOnlyList<string> AllFeatureKeys { get; }
	}
}
