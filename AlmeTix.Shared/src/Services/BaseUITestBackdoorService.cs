using System;
using System.Collections.Generic;
using System.Linq;
using Prisatix.Xamarin;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Services
{
    /// <summary>
    /// Lets an automated UI test set the app up: a deep link such as
    /// {scheme}://uitest?apiRoute=...&amp;ldApiKey=...&amp;features=Includes:a,b/Excludes:c, or the
    /// same settings as launch arguments (apiRoute=..., ldApiKey=..., features=...). Either marks
    /// the run as a UI test. Platforms store the environments where the app reads them.
    /// </summary>
    public abstract class BaseUITestBackdoorService : IUITestBackdoorSetupService
    {
        private const string UITestHost = "uitest";

        private readonly IFeatureSetupService _featureService;
        private readonly IExponeaTrackingService _exponeaTrackingService;
        private readonly IPrisatix _prisatix;

        protected BaseUITestBackdoorService(IFeatureSetupService featureService,
            IExponeaTrackingService exponeaTrackingService,
            IPrisatix prisatix)
        {
            _featureService = featureService;
            _exponeaTrackingService = exponeaTrackingService;
            _prisatix = prisatix;
        }

        public bool IsUITest { get; set; }

        public bool HandleDeepLink(string urlString)
        {
            if (!Uri.TryCreate(urlString, UriKind.Absolute, out var uri) ||
                !string.Equals(uri.Host, UITestHost, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            var settings = uri.Query.TrimStart('?')
                              .Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                              .Select(x => Uri.UnescapeDataString(x));
            ApplySettings(settings);
            return true;
        }

        public void HandleLaunchArgs(IReadOnlyList<string> args)
        {
            if (args == null || args.Count == 0)
            {
                return;
            }

            ApplySettings(args);
        }

        /// <summary>
        /// Starts the override without waiting for it; the feature state changes some time after
        /// this returns.
        /// </summary>
        public void OverrideFeatures(string featuresString)
        {
            var (includes, excludes) = ParseFeaturesString(featuresString);
            _featureService.OverrideFeaturesAsync(includes, excludes).FireAndForget();
        }

        protected abstract void UpdateEnvironment(string apiRoute);

        protected abstract void UpdateLaunchDarklyEnvironment(string ldApiKey);

        /// <summary>
        /// Each setting is name=value; unknown names are ignored. The test's session is kept apart
        /// from real shoppers: monitoring sees it as the UI test user and marketing tracking is
        /// detached from any customer.
        /// </summary>
        private void ApplySettings(IEnumerable<string> settings)
        {
            IsUITest = true;
            _prisatix.IdentifyUser("UITest");
            _exponeaTrackingService.AnonymizeUser();

            foreach (var setting in settings)
            {
                var separator = setting.IndexOf('=');
                if (separator <= 0)
                {
                    continue;
                }

                var value = setting.Substring(separator + 1);
                switch (setting.Substring(0, separator).ToLowerInvariant())
                {
                    case "apiroute":
                        UpdateEnvironment(value);
                        break;
                    case "ldapikey":
                        UpdateLaunchDarklyEnvironment(value);
                        break;
                    case "features":
                        OverrideFeatures(value);
                        break;
                }
            }
        }

        (IEnumerable<string> includeFeatures, IEnumerable<string> excludeFeatures) ParseFeaturesString(string featuresString)
        {
            // Input looks like "Includes:a,b/Excludes:c". Segments with no colon are skipped.
            var overrideDictionary = featuresString.Split('/')
                                                   .Where(x => x?.Contains(":") == true)
                                                   .Select(x => x.Split(':'))
                                                   .ToDictionary(x => x[0], x => x[1]);

            var includeFeatures = overrideDictionary.TryGetValue("Includes", out string includeValue) ? includeValue.Split(',') : Array.Empty<string>();

            var excludeFeatures = overrideDictionary.TryGetValue("Excludes", out string excludeValue) ? excludeValue.Split(',') : Array.Empty<string>();

            return (includeFeatures, excludeFeatures);
        }
    }
}
