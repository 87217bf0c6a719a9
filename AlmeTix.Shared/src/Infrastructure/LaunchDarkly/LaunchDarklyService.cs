using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AlmeTix.Shared.Infrastructure.LaunchDarkly
{
    /// <summary>
    /// Feature flags from LaunchDarkly's client-side evaluation service: InitAsync evaluates every
    /// flag once for an anonymous context holding the app's realm, territory, language, version,
    /// device and active experiment collections; the getters read those values and fall back to
    /// the default when a flag is missing, of another type, or LaunchDarkly could not be reached.
    /// Boolean flags are the feature lists: true ones enabled, false ones disabled.
    /// </summary>
    public class LaunchDarklyService : ILaunchDarklyService
    {
        private const string EvaluationUrl = "https://clientsdk.launchdarkly.com/msdk/evalx/contexts/";
        // Start-up awaits InitAsync, so like the SDK's start wait it gives up and runs on defaults.
        private static readonly HttpClient HttpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly string _contextKey = Guid.NewGuid().ToString();
        private IReadOnlyDictionary<string, JToken> _flags = new Dictionary<string, JToken>();

        public string CurrentEnvironmentKey { get; private set; }

        public string CurrentContext { get; private set; }

        public bool IsInitialized { get; private set; }

        public async Task InitAsync(string apiKey, string realm, string territory, string language, string appVersion, string platform, string idiom, string osVersion, IReadOnlyList<string> activeCollections, string environmentRoute)
        {
            CurrentEnvironmentKey = apiKey;
            CurrentContext = JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                ["kind"] = "user",
                ["key"] = _contextKey,
                ["anonymous"] = true,
                ["realm"] = realm,
                ["territory"] = territory,
                ["language"] = language,
                ["appVersion"] = appVersion,
                ["platform"] = platform,
                ["idiom"] = idiom,
                ["osVersion"] = osVersion,
                ["activeCollections"] = activeCollections ?? Array.Empty<string>(),
                ["environmentRoute"] = environmentRoute
            });
            if (string.IsNullOrEmpty(apiKey))
            {
                return;
            }

            try
            {
                var context = Convert.ToBase64String(Encoding.UTF8.GetBytes(CurrentContext)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
                using (var request = new HttpRequestMessage(HttpMethod.Get, EvaluationUrl + context))
                {
                    request.Headers.TryAddWithoutValidation("Authorization", apiKey);
                    using (var response = await HttpClient.SendAsync(request))
                    {
                        response.EnsureSuccessStatusCode();
                        var flags = JObject.Parse(await response.Content.ReadAsStringAsync());
                        _flags = flags.Properties().ToDictionary(flag => flag.Name, flag => flag.Value is JObject detail ? detail["value"] : flag.Value);
                        IsInitialized = true;
                    }
                }
            }
            catch (Exception)
            {
                // Unreachable or refused: the flags keep their last values and callers their defaults.
            }
        }

        public bool GetBoolVariation(string propertyKey, bool defaultValue = false) => Get(propertyKey, JTokenType.Boolean, defaultValue);

        public string GetStringVariation(string propertyKey, string defaultValue = "") => Get(propertyKey, JTokenType.String, defaultValue);

        public int GetIntVariation(string propertyKey, int defaultValue = 0) => Get(propertyKey, JTokenType.Integer, defaultValue);

        public double GetDoubleVariation(string propertyKey, double defaultValue = 0) => Get(propertyKey, JTokenType.Float, defaultValue);

        public float GetFloatVariation(string propertyKey, float defaultValue = 0) => Get(propertyKey, JTokenType.Float, defaultValue);

        public T GetJsonVariation<T>(string propertyKey)
        {
            if (propertyKey == null || !_flags.TryGetValue(propertyKey, out var value) || value == null || value.Type == JTokenType.Null)
            {
                return default;
            }
            try
            {
                // A JSON flag may also come as a string holding the JSON.
                return value.Type == JTokenType.String ? JsonConvert.DeserializeObject<T>(value.Value<string>()) : value.ToObject<T>();
            }
            catch (JsonException)
            {
                return default;
            }
        }

        public (IReadOnlyList<string>, IReadOnlyList<string>) GetLaunchDarklyFeatures()
        {
            var booleans = _flags.Where(flag => flag.Value?.Type == JTokenType.Boolean).ToList();
            return (booleans.Where(flag => flag.Value.Value<bool>()).Select(flag => flag.Key).ToList(),
                booleans.Where(flag => !flag.Value.Value<bool>()).Select(flag => flag.Key).ToList());
        }

        private T Get<T>(string propertyKey, JTokenType type, T defaultValue)
        {
            if (propertyKey == null || !_flags.TryGetValue(propertyKey, out var value) || value == null)
            {
                return defaultValue;
            }
            // Whole numbers also serve the floating point getters.
            return value.Type == type || (type == JTokenType.Float && value.Type == JTokenType.Integer) ? value.ToObject<T>() : defaultValue;
        }
    }
}
