/*
 * Applies feature include and exclude overrides, supplied as one string, through the feature setup
 * service. The string is read as '/'-separated "Key:Value" segments. The values of the "Includes"
 * and "Excludes" keys are comma-separated feature names, and both lists are passed to
 * OverrideFeaturesAsync without awaiting its task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Services
{
    public class UITestBackdoorService : IUITestBackdoorSetupService, IUITestBackdoorService
    {
        private readonly IFeatureSetupService _featureService;

        public bool IsUITest { get; set; }

        public UITestBackdoorService(IFeatureSetupService featureService)
        {
            _featureService = featureService;
        }

        public void OverrideFeatures(string featuresString)
        {
            var (includes, excludes) = ParseFeaturesString(featuresString);
            // The returned task is handed to FireAndForget rather than awaited here.
            _featureService.OverrideFeaturesAsync(includes, excludes).FireAndForget();
        }

        (IEnumerable<string> includeFeatures, IEnumerable<string> excludeFeatures) ParseFeaturesString(string featuresString)
        {
            // Segments without a colon are skipped. For example, "Includes:A,B/Excludes:C" gives
            // the includes A and B and the exclude C. A key that appears twice makes ToDictionary
            // throw.
            var overrideDictionary = featuresString.Split('/')
                                                   .Where(x => x?.Contains(":") == true)
                                                   .Select(ParseKeyValuePair)
                                                   .ToDictionary(x => x.Key, x => x.Value);

            var includeFeatures = overrideDictionary.TryGetValue("Includes", out string includeValue) ? includeValue.Split(',') : Array.Empty<string>();

            var excludeFeatures = overrideDictionary.TryGetValue("Excludes", out string excludeValue) ? excludeValue.Split(',') : Array.Empty<string>();

            return (includeFeatures, excludeFeatures);
        }

        KeyValuePair<string, string> ParseKeyValuePair(string keyValueString)
        {
            var keyValuePair = keyValueString.Split(':');
            // Only the text before the first colon and the text between the first and second colon
            // are kept. Anything after a second colon is dropped.
            return new KeyValuePair<string, string>(keyValuePair[0], keyValuePair[1]);
        }
    }
}
