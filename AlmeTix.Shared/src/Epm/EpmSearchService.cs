using System.Collections.Generic;
using System.Threading.Tasks;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using EpmPlpModels = AlmeTix.Shared.Epm.Modellers.Plp.EpmPlpModels;

namespace AlmeTix.Shared.Epm
{
    /// <summary>
    /// Product search and SEO headings from the EPM API.
    /// </summary>
    public class EpmSearchService : EpmServiceBase, IEpmSearchService
    {
        public EpmSearchService(IApiRequestHandler apiRequestHandler, IAppSettingsProvider appSettingsProvider, IAppValueProvider valueProvider, IClientSession clientSession)
            : base(apiRequestHandler, appSettingsProvider, valueProvider, clientSession)
        {
        }

        public async Task<EpmPlpModels.SearchResponse> GetSearchResultsAsync(string criteria, string type, int start = 0, int? pageSize = null, string fields = null, SearchType searchType = SearchType.Undefined)
        {
            var response = await GetAsync<EpmPlpModels.SearchResponse>(Query("search", new Dictionary<string, string>
            {
                ["criteria"] = criteria,
                ["type"] = type,
                ["start"] = start.ToString(),
                ["pagesize"] = pageSize?.ToString(),
                ["fields"] = fields
            }));
            if (response != null && response.SearchType == SearchType.Undefined)
            {
                response.SearchType = searchType;
            }
            return response;
        }

        public async Task<string> GetSEOHeadingResponseAsync(string criteriaUrl, string alternativeUrl = null)
        {
            var heading = await GetAsync<SeoHeading>(Query("seoheading", new Dictionary<string, string> { ["url"] = criteriaUrl }));
            if (string.IsNullOrEmpty(heading?.Heading) && !string.IsNullOrEmpty(alternativeUrl))
            {
                heading = await GetAsync<SeoHeading>(Query("seoheading", new Dictionary<string, string> { ["url"] = alternativeUrl }));
            }
            return heading?.Heading;
        }

        private class SeoHeading
        {
            public string Heading { get; set; }
        }
    }
}
