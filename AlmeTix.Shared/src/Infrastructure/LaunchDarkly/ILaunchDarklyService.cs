/*
 * Declares a LaunchDarkly feature-flag contract: InitAsync takes the user and device context,
 * typed getters read flag values by key with caller-chosen fallbacks, and properties report the
 * environment, context and initialization state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Infrastructure.LaunchDarkly
{
    public interface ILaunchDarklyService
    {
        Task InitAsync(string apiKey, string realm, string territory, string language, string appVersion, string platform, string idiom, string osVersion, IReadOnlyList<string> activeCollections, string environmentRoute);

        bool GetBoolVariation(string propertyKey, bool defaultValue = false);

        string GetStringVariation(string propertyKey, string defaultValue = "");

        int GetIntVariation(string propertyKey, int defaultValue = 0);

        double GetDoubleVariation(string propertyKey, double defaultValue = 0);

        float GetFloatVariation(string propertyKey, float defaultValue = 0);

        /// <summary>
        /// Unlike the other getters, this one takes no default value, so callers cannot choose
        /// their own fallback for a JSON flag.
        /// </summary>
        T GetJsonVariation<T>(string propertyKey);

        string CurrentEnvironmentKey { get; }

        string CurrentContext { get; }

        bool IsInitialized { get; }

        (IReadOnlyList<string>, IReadOnlyList<string>) GetLaunchDarklyFeatures();
    }
}
