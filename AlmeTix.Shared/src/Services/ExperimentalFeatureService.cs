using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.Infrastructure.LaunchDarkly;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Services
{
    /// <summary>
    /// Experiment collections (collection key to the value or variant it runs), read from
    /// LaunchDarkly's "app.configuration.experimentalfeatures" when the brand uses experimental
    /// features. A collection is active when it has a value, unless a registered override's
    /// predicate says otherwise when asked.
    /// </summary>
    public class ExperimentalFeatureService : IExperimentalFeatureService
    {
        private const string ExperimentsKey = "app.configuration.experimentalfeatures";
        private readonly ILaunchDarklyService _launchDarklyService;
        private readonly IAppValueProvider _valueProvider;
        private readonly Dictionary<string, Func<bool>> _overrides = new Dictionary<string, Func<bool>>();
        private IReadOnlyDictionary<string, string> _collections = new Dictionary<string, string>();

        public ExperimentalFeatureService(ILaunchDarklyService launchDarklyService, IAppValueProvider valueProvider)
        {
            _launchDarklyService = launchDarklyService;
            _valueProvider = valueProvider;
        }

        public Task FetchTask { get; private set; } = Task.CompletedTask;

        public void Init()
        {
            FetchTask = Task.Run(() =>
            {
                _collections = (_valueProvider.UseExperimentalFeatures ? _launchDarklyService.GetJsonVariation<Dictionary<string, string>>(ExperimentsKey) : null)
                    ?? new Dictionary<string, string>();
            });
        }

        public async Task<IReadOnlyList<string>> GetActiveCollectionsAsync()
        {
            await FetchTask;
            return _collections.Keys.Concat(_overrides.Keys).Distinct()
                .Where(key => _overrides.TryGetValue(key, out var predicate) ? predicate() : !string.IsNullOrEmpty(GetValue(key)))
                .ToList();
        }

        public string GetValue(string collectionKey)
            => collectionKey != null && _collections.TryGetValue(collectionKey, out var value) ? value : null;

        public void RegisterExperimentActivationOverride(string experiment, Func<bool> predicate) => _overrides[experiment] = predicate;

        public void Reset()
        {
            _collections = new Dictionary<string, string>();
            FetchTask = Task.CompletedTask;
        }
    }
}
