using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using AlmeTix.Shared.CmsContent.Models;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.CmsContent.Service
{
    /// <summary>
    /// Reads a CMS page as JSON from the CMS content address (the web view's address and relative
    /// path, in the json view), for the user's audience segments (the MASId parameter). The page's
    /// items are told apart by their "type" (teaser, multiTeaser...). The last good answer of each
    /// page is kept, and given back when a later request fails, until the service is reset.
    /// </summary>
    public class CmsContentService : ICmsContentService
    {
        private const string ContentUrlSuffix = "/params;view=json;pageId={0};";

        private static readonly Dictionary<string, Type> ItemTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            ["teaser"] = typeof(CmsTeaser),
            ["multiTeaser"] = typeof(CmsMultiTeaser),
            ["multiCarousel"] = typeof(CmsMultiCarousel),
            ["externalContent"] = typeof(CmsExternalContent),
            ["brandAnimator"] = typeof(CmsBrandAnimator),
            ["buttonList"] = typeof(CmsButtonList),
            ["text"] = typeof(CmsText),
        };

        private readonly IApiRequestHandler _apiRequestHandler;
        private readonly IClientSession _clientSession;
        private readonly ConcurrentDictionary<string, CmsContentResponse> _lastResponses = new ConcurrentDictionary<string, CmsContentResponse>();

        public CmsContentService(IApiRequestHandler apiRequestHandler, IClientSession clientSession)
        {
            _apiRequestHandler = apiRequestHandler;
            _clientSession = clientSession;
            // The handler is the service's own (transient); the content address is absolute, so it needs no base.
            _apiRequestHandler.Initialize(null, null, null);
        }

        public async Task<CmsContentResponse> GetContentAsync(CmsContentRequest request)
        {
            var key = $"{request.PageId}|{request.MasId}";
            try
            {
                using var response = await _apiRequestHandler.SendRequestAsync(HttpMethod.Get, GetUrl(request), noCache: true, preserveUrlCasing: true);
                if (response?.IsSuccessStatusCode == true)
                {
                    var json = JObject.Parse(await response.Content.ReadAsStringAsync());
                    var content = new CmsContentResponse
                    {
                        Body = new CmsBody { Items = ReadItems(json["items"]) },
                        LastChanged = response.Content.Headers.LastModified,
                    };
                    _lastResponses[key] = content;
                    return content;
                }
            }
            catch (Exception)
            {
            }

            return _lastResponses.TryGetValue(key, out var last) ? last : null;
        }

        public async Task<CmsContentResponse> GetLastChangedTimestampAsync(CmsContentRequest request)
        {
            try
            {
                using var response = await _apiRequestHandler.SendRequestAsync(HttpMethod.Head, GetUrl(request), noCache: true, preserveUrlCasing: true);
                return response?.IsSuccessStatusCode == true ? new CmsContentResponse { LastChanged = response.Content.Headers.LastModified } : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void ResetService() => _lastResponses.Clear();

        private string GetUrl(CmsContentRequest request)
        {
            var relativePath = _clientSession.AppConfig?.CmsUrlRelativePath;
            var url = _clientSession.CMSWebViewContentURL?.TrimEnd('/')
                      + (string.IsNullOrEmpty(relativePath) ? CMSWebView.CmsUrlRelativePath : relativePath)
                      + string.Format(ContentUrlSuffix, request.PageId);
            return string.IsNullOrEmpty(request.MasId) ? url : _apiRequestHandler.AddQueryStringParameter(url, CMSWebView.MASId, request.MasId);
        }

        /// <summary>
        /// Items of an unknown type are left out; a multi-teaser's or carousel's own items are read
        /// the same way. Each item keeps its JSON.
        /// </summary>
        private static List<CmsItem> ReadItems(JToken items)
        {
            var result = new List<CmsItem>();
            foreach (var token in (items as JArray ?? new JArray()).OfType<JObject>())
            {
                if (!ItemTypes.TryGetValue(token.Value<string>("type") ?? string.Empty, out var type))
                {
                    continue;
                }

                var item = (CmsItem)token.ToObject(type);
                item.OriginalJson = token.ToString();
                switch (item)
                {
                    case CmsMultiTeaser multiTeaser:
                        multiTeaser.Items = ReadItems(token["items"]);
                        break;
                    case CmsMultiCarousel multiCarousel:
                        multiCarousel.Items = ReadItems(token["items"]);
                        break;
                }

                result.Add(item);
            }

            return result;
        }
    }
}
