/*
 * Mirrors the parts of HttpClient the app uses: a settable base address, adding and removing
 * default headers, and send, get, put, post and patch calls that each return the
 * HttpResponseMessage.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Infrastructure.Network
{
    public interface IHttpClientWrapper
    {
        Uri BaseAddress { get; set; }

        void AddDefaultRequestHeader(string name, string value);
        void RemoveDefaultRequestHeader(string name);
        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request);
        Task<HttpResponseMessage> PutAsync(string requestUri, HttpContent content);
        Task<HttpResponseMessage> PostAsync(string requestUri, HttpContent content);
        Task<HttpResponseMessage> PatchAsync(string requestUri, HttpContent content);
        Task<HttpResponseMessage> GetAsync(string requestUri);
    }
}
