/*
 * Declares the shared HTTP wrapper. Initialize sets the base URL, API key and an alternative base
 * URL. The verb helpers then send requests and deserialize JSON into T, optionally reshaped by a
 * JToken filter. Each helper can take pre-process tasks built by BuildPreProcessTasks and can hand
 * response headers and the status code to a callback. SendRequestAsync is the lower-level call and
 * returns the raw HttpResponseMessage.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using HtmlAgilityPack;

namespace AlmeTix.Shared.Services.Interfaces
{
    public interface IApiRequestHandler
    {
        Uri BaseAddress { get; }

        /// <summary>
        /// Supplies the base URL and API key used by later requests. Per the GetAsync remarks, the
        /// key headers are sent unless includeAuthentication is false.
        /// </summary>
        void Initialize(string serviceBaseUrl, string apiKey, string altServiceBaseUrl);
        
        /// <summary>
        /// The tasks argument defaults to null. The returned list matches the preProcessTasks
        /// parameter type of every request method.
        /// </summary>
        List<Task> BuildPreProcessTasks(List<Task> tasks = null);

        /// <summary>
        /// Takes and returns plain strings, so callers must reassign the result to build up several
        /// parameters.
        /// </summary>
        string AddQueryStringParameter(string requestUri, string queryParameter, string queryValue);

        /// <summary>
        /// requireHeadersAction receives the response headers and status code. Redirects are
        /// followed only when followRedirect is true. parseContent false leaves the body unread
        /// (null result); allowNoContent makes a 204 reply an empty T instead of null; skipCaching
        /// asks the server and proxies for a fresh reply; includeAuthentication false sends the
        /// request without the handler's API key headers.
        /// </summary>
        Task<T> GetAsync<T>(string requestUri, Func<JToken, JToken> filter = null, Action<HttpResponseHeaders, System.Net.HttpStatusCode> requireHeadersAction = null, bool followRedirect = false, List<Task> preProcessTasks = null, bool akamaiInclude = false, bool preserveUrlCasing = false, bool parseContent = true, bool allowNoContent = false, bool skipCaching = false, bool includeAuthentication = true) where T : class;

        /// <summary>
        /// Unlike GetAsync, DeleteAsync, PostAsync and PutAsync put no class constraint on T and
        /// offer no redirect, caching or authentication flags.
        /// </summary>
        Task<T> DeleteAsync<T>(string requestUri, Func<JToken, JToken> filter = null, Action<HttpResponseHeaders, System.Net.HttpStatusCode> requireHeadersAction = null, List<Task> preProcessTasks = null, bool akamaiInclude = false);

        Task<T> PostAsync<T>(string requestUri, Func<JToken, JToken> filter = null, Action<HttpResponseHeaders, System.Net.HttpStatusCode> requireHeadersAction = null, List<Task> preProcessTasks = null, bool akamaiInclude = false);
        
        /// <summary>
        /// This overload sends a byte-array body, whereas PostAsync&lt;T, K&gt; takes a typed
        /// object K.
        /// </summary>
        Task<T> PostAsync<T>(string requestUri, byte[] obj, Func<JToken, JToken> filter = null, Action<HttpResponseHeaders, System.Net.HttpStatusCode> requireHeadersAction = null, List<Task> preProcessTasks = null, bool akamaiInclude = false);

        Task<T> PostAsync<T, K>(string requestUri, K obj, Func<JToken, JToken> filter = null, Action<HttpResponseHeaders, System.Net.HttpStatusCode> requireHeadersAction = null, List<Task> preProcessTasks = null, bool akamaiInclude = false);
                     
        Task<T> PutAsync<T>(string requestUri, Func<JToken, JToken> filter = null, Action<HttpResponseHeaders, System.Net.HttpStatusCode> requireHeadersAction = null, List<Task> preProcessTasks = null, bool akamaiInclude = false);
       
        Task<T> PutAsync<T, K>(string requestUri, K obj, Func<JToken, JToken> filter = null, Action<HttpResponseHeaders, System.Net.HttpStatusCode> requireHeadersAction = null, List<Task> preProcessTasks = null, bool akamaiInclude = false);
        
        /// <summary>
        /// Exposes the noCache and useAltClient flags, which the typed helpers lack; the body can
        /// be given as JSON text or as a byte array.
        /// </summary>
        Task<HttpResponseMessage> SendRequestAsync(HttpMethod requestType, string requestUri, string jsonRequest = null, bool followRedirect = false, byte[] byteArray = null, bool akamaiInclude = false, bool noCache = false, bool useAltClient = false, bool preserveUrlCasing = false, bool includeAuthentication = true);

        /// <summary>
        /// Converts JSON text to T using the same JToken filter parameter that the request helpers
        /// accept.
        /// </summary>
        T Deserialize<T>(string json, Func<JToken, JToken> filter);

        /// <summary>
        /// Adds a header by key and value; the interface has no matching remove call.
        /// </summary>
        void AddRequestHeader(string headerKey, string headerValue);
    }
}
