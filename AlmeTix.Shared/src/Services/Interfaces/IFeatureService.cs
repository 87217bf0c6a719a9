/*
 * Declares a feature-flag check by key, optionally per country code.
 */
namespace AlmeTix.Shared.Services.Interfaces
{
	public interface IFeatureService
    {
		bool IsFeatureActive(string featureKey, string countryCode = null);
	}
}
