/*
 * Sends JSON API requests through a primary HTTP client and an optional alternate one, and turns
 * the responses into typed objects. Initialize creates the clients and calls
 * AddDefaultRequestHeaders, so it has to run before any request. The verb helpers serialize
 * request bodies and pass them to SendAsync. SendAsync waits on pre-process tasks, calls
 * SendRequestAsync, falls back to the alternate client on a null, 404, 500 or 403 result, retries
 * a 424 once, and parses the body with Deserialize and an optional JToken filter. SendRequestAsync
 * rewrites the URI, builds the content, adds per-request headers, and follows 301 redirects up to
 * a configured limit counted in the instance field _redirectCount. Exceptions from sending and
 * parse errors are logged and give null or default results instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Linq;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;

using AlmeTix.Shared.Infrastructure.BotManager;
using AlmeTix.Shared.Infrastructure.Network;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using TelmeZo.Infrastructure;

namespace TelmeZo.Services
{
    public class ApiRequestHandler : IApiRequestHandler
    {
        private readonly IClientSession _clientSession;
        private readonly IHttpClientFactory _httpClientFactory;
        /// <summary>
        /// Supplies the sensor-data value. It is read again for each request that sets
        /// akamaiInclude, so those requests carry the value current at send time.
        /// </summary>
        private readonly ICyfMonitorWrapper _cyfMonitorWrapper;
        private readonly IAppValueProvider _valueProvider;
        private readonly ILoggingProvider _loggingProvider;
        private readonly IFeatureService _featureService;
        /// <summary>
        /// Primary client, created by Initialize. Until then it is null, so BaseAddress is null and
        /// requests need Initialize to have run first.
        /// </summary>
        private IHttpClientWrapper _client;
        /// <summary>
        /// Fallback client. It is null unless Initialize got a non-empty alternate URL, and
        /// SendAsync falls back only when it is set.
        /// </summary>
        private IHttpClientWrapper _altClient;
        /// <summary>
        /// Counts the 301 redirects followed in the current chain. It is compared with
        /// MaxAllowedRedirects and set back to zero once the redirected call returns.
        /// </summary>
        private int _redirectCount;
        public Uri BaseAddress { get { return _client?.BaseAddress; } }
        /// <summary>
        /// Read from the value provider at each check. With a limit of 2, two 301s in a row are
        /// followed (count 0 to 1, then 1 to 2), and a third 301 is returned as it is because 2 is
        /// not less than 2.
        /// </summary>
        private int MaxAllowedRedirects { get { return _valueProvider.MaxAllowedRedirects; } }

        public ApiRequestHandler(IClientSession clientSession, IHttpClientFactory httpClientFactory,
            ICyfMonitorWrapper cyfMonitorWrapper, IAppValueProvider valueProvider, ILoggingProvider loggingProvider, IFeatureService featureService)
        {
            _clientSession = clientSession;
            _httpClientFactory = httpClientFactory;
            _cyfMonitorWrapper = cyfMonitorWrapper;
            _valueProvider = valueProvider;
            _loggingProvider = loggingProvider;
            _featureService = featureService;
        }

        public void Initialize(string serviceBaseUrl, string apiKey, string altServiceBaseUrl)
        {
            _client = _httpClientFactory.CreateHttpClient();
            // Reset first, so a later Initialize call without an alternate URL removes the
            // fallback that an earlier call set up.
            _altClient = null;

            // Without a base address, relative request URIs cannot be resolved, so callers must
            // then pass absolute URIs.
            if (!string.IsNullOrEmpty(serviceBaseUrl))
            {
                _client.BaseAddress = new Uri(serviceBaseUrl);
            }

            if (!string.IsNullOrEmpty(altServiceBaseUrl))
            {
                _altClient = _httpClientFactory.CreateHttpClient();
                _altClient.BaseAddress = new Uri(altServiceBaseUrl);
            }

            // Runs after both clients exist, so the alternate client gets the same key and device
            // headers.
            AddDefaultRequestHeaders(apiKey);
        }

        /// <summary>
        /// A null or empty string gives default(T). Malformed JSON makes JToken.Parse throw to the
        /// caller, and SendAsync catches and logs that.
        /// </summary>
        public T Deserialize<T>(string json, Func<JToken, JToken> filter)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            var jToken = JToken.Parse(json);
            // The filter picks the token to convert, and a null return keeps the whole token. For
            // example, t => t["data"] applied to {"data":{"id":1}} deserializes only {"id":1}.
            jToken = filter?.Invoke(jToken) ?? jToken;
            // deserialize json string into type T
            return jToken.ToObject<T>();
        }

        #region SendAsync

        /// <summary>
        /// DELETE sends no body, because SendRequestAsync builds the request message without the
        /// content it prepares.
        /// </summary>
        public Task<T> DeleteAsync<T>(string requestUri, Func<JToken, JToken> filter = null, Action<HttpResponseHeaders, HttpStatusCode> requireHeadersAction = null, List<Task> preProcessTasks = null, bool akamaiInclude = false)
        {
            return SendAsync<T>(HttpMethod.Delete, requestUri, filter, requireHeadersAction, preProcessTasks: preProcessTasks, akamaiInclude: akamaiInclude);
        }

        /// <summary>
        /// GET is the only path that exposes redirect following, casing, parse, no-content and
        /// authentication options. skipCaching becomes noCache, which adds the no-cache headers.
        /// </summary>
        public async Task<T> GetAsync<T>(string requestUri, Func<JToken, JToken> filter = null, Action<HttpResponseHeaders, HttpStatusCode> requireHeadersAction = null, bool followRedirect = false, List<Task> preProcessTasks = null, bool akamaiInclude = false, bool preserveUrlCasing = false, bool parseContent = true, bool allowNoContent = false, bool skipCaching = false, bool includeAuthentication = true)
            where T : class
        {
            return await SendAsync<T>(HttpMethod.Get, requestUri, filter, requireHeadersAction, followRedirect: followRedirect, akamaiInclude: akamaiInclude, preserveUrlCasing: preserveUrlCasing,
                parseContent: parseContent, allowNoContent: allowNoContent, noCache: skipCaching, includeAuthentication: includeAuthentication);
        }

        /// <summary>
        /// Without an object, PATCH sends an empty string body.
        /// </summary>
        public Task<T> PatchAsync<T>(string requestUri, Func<JToken, JToken> filter = null, Action<HttpResponseHeaders, HttpStatusCode> requireHeadersAction = null, bool akamaiInclude = false)
        {
            return SendAsync<T>(HttpMethod.Patch, requestUri, filter: filter, requireHeadersAction: requireHeadersAction, akamaiInclude: akamaiInclude);
        }

        /// <summary>
        /// An object equal to default(K) is not serialized and an empty body is sent instead. For
        /// example, PatchAsync&lt;T, int&gt;(uri, 0) sends no JSON, and a null reference is treated
        /// the same way.
        /// </summary>
        public Task<T> PatchAsync<T, K>(string requestUri, K obj, Func<JToken, JToken> filter = null, Action<HttpResponseHeaders, HttpStatusCode> requireHeadersAction = null, bool akamaiInclude = false)
        {
            var jsonRequest = Equals(obj, default(K)) ? null : JsonConvert.SerializeObject(obj);
            return SendAsync<T>(HttpMethod.Patch, requestUri, filter, requireHeadersAction, jsonRequest: jsonRequest, akamaiInclude: akamaiInclude);
        }

        public Task<T> PutAsync<T>(string requestUri, Func<JToken, JToken> filter = null, Action<HttpResponseHeaders, HttpStatusCode> requireHeadersAction = null, List<Task> preProcessTasks = null, bool akamaiInclude = false)
        {
            return SendAsync<T>(HttpMethod.Put, requestUri, filter, requireHeadersAction, preProcessTasks: preProcessTasks, akamaiInclude: akamaiInclude);
        }

        public Task<T> PutAsync<T, K>(string requestUri, K obj, Func<JToken, JToken> filter = null, Action<HttpResponseHeaders, HttpStatusCode> requireHeadersAction = null, List<Task> preProcessTasks = null, bool akamaiInclude = false)
        {
            var jsonRequest = Equals(obj, default(K)) ? null : JsonConvert.SerializeObject(obj);
            return SendAsync<T>(HttpMethod.Put, requestUri, filter, requireHeadersAction, jsonRequest: jsonRequest, preProcessTasks: preProcessTasks, akamaiInclude: akamaiInclude);
        }

        public Task<T> PostAsync<T>(string requestUri, Func<JToken, JToken> filter = null, Action<HttpResponseHeaders, HttpStatusCode> requireHeadersAction = null, List<Task> preProcessTasks = null, bool akamaiInclude = false)
        {
            return SendAsync<T>(HttpMethod.Post, requestUri, filter, requireHeadersAction, preProcessTasks: preProcessTasks, akamaiInclude: akamaiInclude);
        }

        /// <summary>
        /// The bytes go out as ByteArrayContent with no content type set. A null array falls
        /// through to an empty string body.
        /// </summary>
        public Task<T> PostAsync<T>(string requestUri, byte[] obj, Func<JToken, JToken> filter = null, Action<HttpResponseHeaders, HttpStatusCode> requireHeadersAction = null, List<Task> preProcessTasks = null, bool akamaiInclude = false)
        {
            return SendAsync<T>(HttpMethod.Post, requestUri, filter, requireHeadersAction, byteArray: obj, preProcessTasks: preProcessTasks, akamaiInclude: akamaiInclude);
        }

        public Task<T> PostAsync<T, K>(string requestUri, K obj, Func<JToken, JToken> filter = null, Action<HttpResponseHeaders, HttpStatusCode> requireHeadersAction = null, List<Task> preProcessTasks = null, bool akamaiInclude = false)
        {
            var jsonRequest = Equals(obj, default(K)) ? null : JsonConvert.SerializeObject(obj);
            return SendAsync<T>(HttpMethod.Post, requestUri, filter, requireHeadersAction, jsonRequest: jsonRequest, preProcessTasks: preProcessTasks, akamaiInclude: akamaiInclude);
        }

        /// <summary>
        /// Returns the raw response. A TaskCanceledException, such as an HttpClient timeout,
        /// becomes a synthetic 424 response, and any other exception gives null. SendAsync reacts
        /// to both.
        /// </summary>
        public async Task<HttpResponseMessage> SendRequestAsync(HttpMethod requestType, string requestUri, string jsonRequest = null, bool followRedirect = false,
            byte[] byteArray = null, bool akamaiInclude = false, bool noCache = false, bool useAltClient = false, bool preserveUrlCasing = false, bool includeAuthentication = true)
        {
            // Without authentication the request goes from a new client that has none of the
            // default (API key) headers.
            var client = !includeAuthentication ? _httpClientFactory.CreateHttpClient() : useAltClient ? _altClient : _client;

            // Drops the fragment, so "basket#top" becomes "basket".
            if (requestUri.Contains('#'))
            {
                requestUri = requestUri.Substring(0, requestUri.IndexOf('#'));
            }

            // Lower-casing covers the whole URI, query values included, so "/Search?q=Red" becomes
            // "/search?q=red".
            if (!preserveUrlCasing)
            {
                requestUri = requestUri.ToLower();
            }

            // When secure calls are forced, an absolute http URI is rewritten for this request. A
            // URI with no scheme upgrades the client's base address instead.
            if (_clientSession.ApplicationSettingsProvider.ForceSecureApiCalls && requestUri.Contains("http://"))
            {
                requestUri = requestUri.Replace("http://", "https://"); 
            }
            else if (_clientSession.ApplicationSettingsProvider.ForceSecureApiCalls && !requestUri.Contains("https://"))
            {
                // Force adaptor client request without Uri scheme to use https instead of http
                if (client?.BaseAddress?.Scheme == "http")
                {
                    // This changes the client instance itself, so later relative requests on that
                    // client also go over https.
                    client.BaseAddress = new Uri(client.BaseAddress.ToString().Replace("http://", "https://"));
                }
            }

            // Content ends up non-null in every branch below, which lets the PATCH, PUT and POST
            // branches add headers to it.
            HttpContent content = null;

            if (jsonRequest != null)
            {
                content = new StringContent(jsonRequest, UTF8Encoding.UTF8, "application/json");
            }
            else if (byteArray != null)
            {
                content = new ByteArrayContent(byteArray);
            }
            else
            {
                content = new StringContent(string.Empty);
            }

            // Holds the started send. It is awaited inside the try below so that a failure carried
            // by the task is caught and logged there.
            Task<HttpResponseMessage> responseMessage;
            HttpRequestMessage requestMessage = null;

            // DELETE and GET put per-call headers on an HttpRequestMessage. PATCH, PUT and POST go
            // through the content-based client calls, so their per-call headers go on the content.
            if (requestType == HttpMethod.Delete)
            {
                requestMessage = new HttpRequestMessage(HttpMethod.Delete, requestUri);

                if (akamaiInclude) AddAkamaiSensorData(requestMessage);
                AddDebugTestApiHeaders(requestMessage);

                responseMessage = client.SendAsync(requestMessage);
            }
            else if (requestType == HttpMethod.Get)
            {
                requestMessage = new HttpRequestMessage(HttpMethod.Get, requestUri);
                if (noCache) AddNoCacheHeader(requestMessage);

                // The two cookie headers and the segment header are added only when both cookie
                // names are configured. A missing segment value is sent as "unclassified".
                if (_clientSession.AppConfig != null)
                {
                    if (!string.IsNullOrEmpty(_clientSession.AppConfig?.BloomReachCachingCookieName))
                    {
                        if (!string.IsNullOrEmpty(_clientSession.AppConfig?.BloomReachUidCookieName))
                        {
                            requestMessage.Headers.Add(_clientSession.AppConfig?.BloomReachCachingCookieName, _clientSession?.BloomReachCachingCookieValue);
                            requestMessage.Headers.Add(_clientSession.AppConfig?.BloomReachUidCookieName, _clientSession?.BloomReachUserID);
                            requestMessage.Headers.Add("_br_seg_id", _clientSession.AppCookies?.GetManualAudienceSegmentKeyValue("PS1") ?? "unclassified");
                        }
                    }
                }

                if (akamaiInclude) AddAkamaiSensorData(requestMessage);
                AddDebugTestApiHeaders(requestMessage);
                responseMessage = client.SendAsync(requestMessage);
            }
            else if (requestType == HttpMethod.Patch)
            {
                if (akamaiInclude) AddAkamaiSensorData(content);
                AddDebugTestApiHeaders(content);
                responseMessage = client.PatchAsync(requestUri, content);
            }
            else if (requestType == HttpMethod.Put)
            {
                if (akamaiInclude) AddAkamaiSensorData(content);
                AddDebugTestApiHeaders(content);
                responseMessage = client.PutAsync(requestUri, content);
            }
            else if (requestType == HttpMethod.Post)
            {
                if (akamaiInclude) AddAkamaiSensorData(content);
                AddDebugTestApiHeaders(content);
                content.Headers.Add("X-AppApiKey", "APP_API_KEY_PLACEHOLDER");
                responseMessage = client.PostAsync(requestUri, content);
            }
            else
            {
                // Any other method, HEAD for example, throws before anything is sent.
                throw new Exception("Not a valid request type");
            }

            try
            {
                var response = await responseMessage.ConfigureAwait(false);

                // Only 301 is followed here, and 302 responses go back to SendAsync. The
                // redirected call uses default options: no body, the primary client, a lower-cased
                // URL and authentication on.
                if (response.StatusCode == HttpStatusCode.Moved && followRedirect && _redirectCount < MaxAllowedRedirects)
                {
                    _redirectCount++;
                    var newUrl = response.Headers.Location.ToString();
                    var messageResponse = await SendRequestAsync(requestType, newUrl, followRedirect: true);
                    _redirectCount = 0;

                    return messageResponse;
                }
                
                return response;
            }
            catch (Exception e)
            {
                // A cancelled send is reported as 424 so that SendAsync retries it once.
                if (e is TaskCanceledException)
                {
                    _loggingProvider.TrackError(e);

                    return new HttpResponseMessage() { StatusCode = HttpStatusCode.FailedDependency };
                }
                
                _loggingProvider.TrackError(e);
            }

            // Reached only after a non-cancellation exception. The null tells SendAsync to try the
            // alternate client.
            return null;
        }

        private static void AddNoCacheHeader(HttpRequestMessage requestMessage)
        {
            requestMessage.Headers.Add("Cache-Control", "no-cache");
            requestMessage.Headers.Add("Pragma", "no-cache");
        }

        /// <summary>
        /// Sends GET, POST, PATCH, PUT request to Service Gateway
        /// </summary>
        /// <param name="requestType"></param>
        /// <param name="requestUri"></param>
        /// <param name="filter">Serialiser filter applied to response</param>
        /// <param name="requireHeadersAction">Action for required header processing</param>
        /// <param name="jsonRequest"></param>
        /// <param name="followRedirect"></param>
        /// <param name="byteArray"></param>
        /// <param name="preProcessTasks">List of pre-process tasks</param>
        /// <param name="akamaiInclude"></param>
        /// <param name="preserveUrlCasing">For Url deeplinks when making calls</param>
        /// <returns></returns>
        private async Task<T> SendAsync<T>(HttpMethod requestType, string requestUri, Func<JToken, JToken> filter, Action<HttpResponseHeaders, HttpStatusCode> requireHeadersAction, string jsonRequest = null, bool followRedirect = false, byte[] byteArray = null, List<Task> preProcessTasks = null, bool akamaiInclude = false, bool preserveUrlCasing = false,
            bool parseContent = true, bool allowNoContent = false, bool noCache = false, bool includeAuthentication = true)
        {
            // All requests would have to wait for any pre-process tasks like cookie updates etc...
            if (preProcessTasks != null)
            {
                // Task.WaitAll blocks this thread until every task ends. A failed task makes it
                // throw an AggregateException, which this method does not catch.
                Task.WaitAll(preProcessTasks.ToArray());
            }

            // For class types this stays null unless a failure marker or a parsed body replaces
            // it.
            T result = default(T);
            var responseMessage = await SendRequestAsync(requestType, requestUri, jsonRequest, followRedirect, byteArray, akamaiInclude, noCache, preserveUrlCasing: preserveUrlCasing, includeAuthentication: includeAuthentication);
            HttpResponseMessage responseAltMessage = null;

            // If try to call ACTIVE API and it does not exist then try call the LIVE API
            if (responseMessage == null || responseMessage.StatusCode == HttpStatusCode.NotFound || responseMessage.StatusCode == HttpStatusCode.InternalServerError || responseMessage.StatusCode == (HttpStatusCode) 403)
            {
                if (_altClient != null)
                {
                    // The alternate service is always asked in "en-gb": the selected language code
                    // in the URI is swapped, so "/fr-fr/basket" becomes "/en-gb/basket". The
                    // original, not lower-cased, URI is used here, and casing is not preserved on
                    // this call. With no language selected the URI is sent unchanged.
                    var languageCode = _clientSession?.Country?.SelectedLanguage?.LanguageCode;
                    var requestUriEnGb = string.IsNullOrEmpty(languageCode) ? requestUri : requestUri.Replace(languageCode, "en-gb");

                    // The fallback call also drops noCache and includeAuthentication, so it goes
                    // out on the alternate client with its default headers.
                    responseAltMessage = await SendRequestAsync(requestType, requestUriEnGb, jsonRequest, followRedirect, byteArray, akamaiInclude, useAltClient: true);
                }
                
                // IRequestErrorTracker types get a new instance flagged as failed instead of null.
                // This needs a public parameterless constructor, or Activator throws. The flag is
                // kept if the fallback also fails, and replaced if a later body parses.
                if (typeof(IRequestErrorTracker).IsAssignableFrom(typeof(T)))
                {
                    result = Activator.CreateInstance<T>();
                    (result as IRequestErrorTracker)?.SetFailedRequest();
                }

                // With no alternate client, responseAltMessage stays null, so a failed primary
                // call ends here.
                if (responseAltMessage == null || responseAltMessage.StatusCode == HttpStatusCode.NotFound || responseAltMessage.StatusCode == HttpStatusCode.InternalServerError || responseAltMessage.StatusCode == (HttpStatusCode) 403)
                {
                    return result;
                }

                responseMessage = responseAltMessage;
            }

            // A 424 from either client, including the synthetic one for a cancelled send, is
            // retried once on the primary client with the original URI. That retry lower-cases the
            // URI, sends authentication and leaves out no-cache, whatever the first call asked
            // for.
            if (responseMessage.StatusCode == HttpStatusCode.FailedDependency)
            {
                // Ak Sensor #1 - 424 issue - retry with newly generated Sensor
                responseMessage = await SendRequestAsync(requestType, requestUri, jsonRequest, followRedirect, byteArray, akamaiInclude, useAltClient: false);
                

                // A second 424 is not retried. It passes through the checks below, none of which
                // parses a 424, so the current result is returned.
                if (responseMessage == null)
                {
                    return result;
                }
            }

            // Found and Redirect are both 302, and Moved is 301. Only these statuses pass the
            // headers and status to requireHeadersAction, for example so the caller can read
            // Location.
            if (responseMessage.StatusCode == HttpStatusCode.Found || responseMessage.StatusCode == HttpStatusCode.Redirect || responseMessage.StatusCode == HttpStatusCode.Moved)
            {
                requireHeadersAction?.Invoke(responseMessage.Headers, responseMessage.StatusCode);
            }

            // With parseContent false the body is never read, and the caller gets default(T) or
            // the failure marker.
            if (!parseContent)
            {
                return result;
            }

            // A 204 then gives a new, empty T instead of default(T). This also needs a
            // parameterless constructor.
            if (allowNoContent && responseMessage.StatusCode == HttpStatusCode.NoContent)
            {
                return Activator.CreateInstance<T>();
            }

            // Any 2xx body is parsed. An empty body gives default(T) through Deserialize, and a
            // parse error is logged and leaves result unchanged.
            if (responseMessage.IsSuccessStatusCode)
            {
                string responseReadValue = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false) ?? string.Empty;

                try
                {
                    result = Deserialize<T>(responseReadValue, filter);
                }
                catch (Exception e)
                {
                    _loggingProvider.TrackError(e);
                }
            }
            else if (responseMessage.StatusCode == HttpStatusCode.PreconditionFailed)
            {
                // A 412 body is also deserialized into T, so callers receive the error payload the
                // server sent. Other failures, such as 400 or 401, return result without reading
                // the body.
                try
                {
                    string responseReadValue = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false) ?? string.Empty;
                    result = Deserialize<T>(responseReadValue, filter);
                }
                catch (Exception e)
                {
                    _loggingProvider.TrackError(e);
                }
            }

            return result;
        }
        #endregion

        #region AddQueryStringParameter

        /// <summary>
        /// Returns the URI unchanged if any argument is blank, or if the pair already appears after
        /// '?' ignoring case. Otherwise "list" becomes "list?page=2", "list?a=1" and
        /// "list?a=1&amp;" both become "list?a=1&amp;page=2", and "list?PAGE=2" is left alone.
        /// Values are not URL-encoded.
        /// </summary>
        public string AddQueryStringParameter(string requestUri, string queryParameter, string queryValue)
        {
            if (!string.IsNullOrWhiteSpace(requestUri) && !string.IsNullOrWhiteSpace(queryParameter) & !string.IsNullOrWhiteSpace(queryValue))
            {
                var index = requestUri.IndexOf('?');
                var param = $"{queryParameter}={queryValue}";
                if (index >= 0)
                {
                    if (!(requestUri.Remove(0, index + 1).Contains(value: param, StringComparison.OrdinalIgnoreCase)))
                    {
                        requestUri = requestUri.EndsWith("&", StringComparison.OrdinalIgnoreCase) ? $"{requestUri}{param}" : $"{requestUri}&{param}";
                    }
                }
                else
                {
                    requestUri = $"{requestUri}?{param}";
                }
            }

            return requestUri;
        }

        /// <summary>
        /// With a non-empty key, the key, device, consumer and sensor headers go on both clients.
        /// The type header goes on both in every case. Accept-Language ("en-gb" when no language is
        /// selected) and the feature-flag header go on the primary client only. The sensor value
        /// here is captured once.
        /// </summary>
        public void AddDefaultRequestHeaders(string apiKey)
        {
            if (!string.IsNullOrEmpty(apiKey))
            {
                _client.AddDefaultRequestHeader("X-NXAPIKey", apiKey);
                _client.AddDefaultRequestHeader("X-DeviceDetail", JsonConvert.SerializeObject(DeviceDetail.Current));
                _client.AddDefaultRequestHeader("X-NXAPIConsumer", DeviceDetail.Current.Client.ApiConsumer);
                _client.AddDefaultRequestHeader("X-NXAPIConsumerVersion", DeviceDetail.Current.Client.ApiConsumerVersion);
                _client.AddDefaultRequestHeader("X-acf-sensor-data", _cyfMonitorWrapper?.SensorData ?? string.Empty);

                if (_altClient != null)
                {
                    _altClient.AddDefaultRequestHeader("X-NXAPIKey", apiKey);
                    _altClient.AddDefaultRequestHeader("X-DeviceDetail", JsonConvert.SerializeObject(DeviceDetail.Current));
                    _altClient.AddDefaultRequestHeader("X-NXAPIConsumer", DeviceDetail.Current.Client.ApiConsumer);
                    _altClient.AddDefaultRequestHeader("X-NXAPIConsumerVersion", DeviceDetail.Current.Client.ApiConsumerVersion);
                    _altClient.AddDefaultRequestHeader("X-acf-sensor-data", _cyfMonitorWrapper?.SensorData ?? string.Empty);
                }
            }

            _client.AddDefaultRequestHeader("x-norvavio-type", "APPS");
            _client.AddDefaultRequestHeader("Accept-Language", _clientSession?.Country?.SelectedLanguage?.LanguageCode ?? "en-gb");

            if (_featureService.IsFeatureActive("Smartling"))
            {
                _client.AddDefaultRequestHeader("x-smartling-enabled", "true");
            }

            _altClient?.AddDefaultRequestHeader("x-norvavio-type", "APPS");
        }

        /// <summary>
        /// Removing the header first makes this a replacement, not a second value. It affects only
        /// the primary client, and the alternate client keeps its own headers.
        /// </summary>
        public void AddRequestHeader(string headerKey, string headerValue)
        {
            _client.RemoveDefaultRequestHeader(headerKey);
            _client.AddDefaultRequestHeader(headerKey, headerValue);
        }

        /// <summary>
        /// The returned list is filled inside BeginInvokeOnMainThread, so what it holds depends on
        /// when that action runs. On the main thread, Xamarin.Essentials runs the action
        /// immediately.
        /// </summary>
        public List<Task> BuildPreProcessTasks(List<Task> tasks = null)
        {
            List<Task> preProcessTasks = new List<Task>();

            MainThread.BeginInvokeOnMainThread(() =>
            {
                // StartNew with an async lambda returns Task<Task>. Unwrap gives a task that
                // completes when the cookie update finishes, not when the lambda first yields.
                preProcessTasks.Add(Task.Factory.StartNew(async () =>
                {
                    await _clientSession.UpdateApplicationCookies();
                }).Unwrap());
                if (tasks != null)
                {
                    preProcessTasks.AddRange(tasks);
                }
            });

            return preProcessTasks;
        }

        /// <summary>
        /// Does nothing when the value provider excludes the header. Otherwise it sets the current
        /// SensorData on the request. Request headers take precedence over a client's default
        /// headers with the same name, so this replaces the value captured in
        /// AddDefaultRequestHeaders for this request.
        /// </summary>
        private void AddAkamaiSensorData(HttpRequestMessage requestMessage)
        {
            if (_valueProvider.AkamaiExcludeSensorDataHeader)
                return;

            if (requestMessage.Headers.Contains("X-acf-sensor-data"))
            {
                requestMessage.Headers.Remove("X-acf-sensor-data");
            }

            if (requestMessage.Headers.Contains("X-acf-sensor-data"))
            {
                requestMessage.Headers.Remove("X-acf-sensor-data");
            }

            requestMessage.Headers.Add("X-acf-sensor-data", _cyfMonitorWrapper.SensorData);
        }
        #endregion

        #region HttpContent methods

        /// <summary>
        /// Same as the request version but applied to the content headers. An empty SensorData adds
        /// nothing, and any exception while editing the headers is logged so the request still goes
        /// out.
        /// </summary>
        private void AddAkamaiSensorData(HttpContent content)
        {
            if (_valueProvider.AkamaiExcludeSensorDataHeader)
                return;

            try
            {
                if (content.Headers.Contains("X-acf-sensor-data"))
                {
                    content.Headers.Remove("X-acf-sensor-data");
                }

                var sensorData = _cyfMonitorWrapper.SensorData;

                if (!string.IsNullOrEmpty(sensorData))
                {
                    if (content.Headers.Contains("X-acf-sensor-data"))
                    {
                        content.Headers.Remove("X-acf-sensor-data");
                    }

                    content?.Headers?.Add("X-acf-sensor-data", sensorData);
                }
            }
            catch (Exception e)
            {
                _loggingProvider.TrackError(e);
            }
        }

        private void AddDebugTestApiHeaders(HttpRequestMessage requestMessage)
        {            
        }

        private void AddDebugTestApiHeaders(HttpContent content )
        {
        }
        #endregion
    }
}
