/*
 * Reads store data through the request handler. ResetService points the handler at a versioned
 * store address built from the country and language codes; the constructor calls it once, and it
 * can be called again to rebuild that address. Store types are kept in a local cache, while the
 * other lookups hit the network on every call.
 */
using System;
using System.Net;
using System.Net.Http.Headers;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Akavache;
using Newtonsoft.Json.Linq;
using TelmeZo.Services.Interfaces;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.Services
{
    public class StoreService : BaseService, IStoreService
    {
        private const string ApiVersion = "v2";

        public StoreService()
        {
            ResetService();
        }

        public void ResetService()
        {
            InitializeApiRequestHandler($"{BaseApiUrl}/stores/store/{ApiVersion}/{CountryCode}/{LanguageCode}/", "<api-key>");
        }

        public Task<StoreSummaryData> GetAllStoreSummaryDataAsync()
        {
            return apiRequestHandler.GetAsync<StoreSummaryData>("store/all", null, null, false, null, false, false);
        }

        public async Task<StoreTypes> GetAllStoreTypesAsync()
        {
            // Akavache returns the object cached under "stores" if it is present and not expired.
            // Otherwise it runs the fetch and caches the result with an absolute expiry ten days
            // from now, so repeat calls within that window make no request.
            var storeTypes = await BlobCache.LocalMachine.GetOrFetchObject("stores", async () =>
            {
                return await apiRequestHandler.GetAsync<StoreTypes>("store/types", null, null, false, null, false, false);
            }, DateTimeOffset.Now.AddDays(10));

            return storeTypes;
        }

        public Task<StoreSummary> GetStoreDetailsForBranchIDAsync(string branchId)
        {
            return apiRequestHandler.GetAsync<StoreSummary>($"store/{branchId}", response => response["Store"]);
        }

        public Task<StoreSummaryData> GetFreeTextStoreSearchResultsAsync(string term, int pageNumber)
        {
            // Results come back 21 per page, and pageNumber chooses which page.
            const int pageSize = 21;

            // The term is URL-encoded so spaces and symbols survive in the query; for example,
            // "red shoes" is sent as keyword=red+shoes.
            return apiRequestHandler.GetAsync<StoreSummaryData>($"search/text/?keyword={WebUtility.UrlEncode(term)}&pagenumber={pageNumber}&pageSize={pageSize}");
        }
    }
}
