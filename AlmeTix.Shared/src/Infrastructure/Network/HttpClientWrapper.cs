using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Infrastructure.Network
{
    /// <summary>
    /// The IHttpClientWrapper over one HttpClient (the platform's client factory builds the
    /// HttpClient with its handler). Adding a default header that is already there adds a second
    /// value; remove it first to replace it. Header values are not validated, so JSON values pass.
    /// </summary>
    public class HttpClientWrapper : IHttpClientWrapper
    {
        private readonly HttpClient _client;

        public HttpClientWrapper(HttpClient client)
        {
            _client = client ?? throw new ArgumentNullException(nameof(client));
        }

        public Uri BaseAddress
        {
            get => _client.BaseAddress;
            set => _client.BaseAddress = value;
        }

        public void AddDefaultRequestHeader(string name, string value)
        {
            _client.DefaultRequestHeaders.TryAddWithoutValidation(name, value);
        }

        public void RemoveDefaultRequestHeader(string name)
        {
            _client.DefaultRequestHeaders.Remove(name);
        }

        public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request) => _client.SendAsync(request);

        public Task<HttpResponseMessage> PutAsync(string requestUri, HttpContent content) => _client.PutAsync(requestUri, content);

        public Task<HttpResponseMessage> PostAsync(string requestUri, HttpContent content) => _client.PostAsync(requestUri, content);

        public Task<HttpResponseMessage> PatchAsync(string requestUri, HttpContent content) => _client.PatchAsync(requestUri, content);

        public Task<HttpResponseMessage> GetAsync(string requestUri) => _client.GetAsync(requestUri);
    }
}
