using System;
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.ImageManagement
{
    /// <summary>
    /// Akamai Image Manager serves an image at a width given by the "imwidth" query parameter;
    /// images are served from the app's Akamai image host.
    /// </summary>
    public class AkamaiImageryHelper : IAkamaiImageryHelper
    {
        private readonly IAppValueProvider _valueProvider;

        public AkamaiImageryHelper(IAppValueProvider valueProvider)
        {
            _valueProvider = valueProvider;
        }

        /// <summary>
        /// An empty address is returned as it is; an earlier width is replaced.
        /// </summary>
        public string Resize(string url, int width)
        {
            if (string.IsNullOrEmpty(url))
                return url;

            var queryStart = url.IndexOf('?');
            var path = queryStart < 0 ? url : url.Substring(0, queryStart);
            var query = queryStart < 0
                ? new List<string>()
                : url.Substring(queryStart + 1).Split('&').Where(p => p.Length > 0 && !p.StartsWith("imwidth=", StringComparison.OrdinalIgnoreCase)).ToList();
            query.Add($"imwidth={width}");
            return $"{path}?{string.Join("&", query)}";
        }

        public IEnumerable<string> ResizeAll(IEnumerable<string> urls, int width) => urls?.Select(url => Resize(url, width));

        /// <summary>
        /// The same path and query on the Akamai image host; an address that is not absolute, or an
        /// app without an Akamai host, is returned as it is.
        /// </summary>
        public string ConvertImageUrlToAkamai(string url)
        {
            var akamaiBaseUrl = _valueProvider.AkamaiImageBaseUrl;
            if (string.IsNullOrEmpty(akamaiBaseUrl) || !Uri.TryCreate(url, UriKind.Absolute, out var uri))
                return url;
            return akamaiBaseUrl.TrimEnd('/') + uri.PathAndQuery;
        }
    }
}
