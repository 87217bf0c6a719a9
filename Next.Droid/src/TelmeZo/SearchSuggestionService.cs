/*
 * Fetches search autocomplete suggestions from one of two back ends, picked by country code. Codes
 * containing "gb", or starting with "resm_" or "vicm_", go to the BloomReach suggest domain from
 * the content config. All other codes go to the base API's search v2 path for that country and
 * language. ResetService binds the request handler to the chosen base URL, so it must run again
 * after the country changes. Both paths unwrap the JSON "response" token into a
 * SearchSuggestionsResponse.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Services;
using TelmeZo.Services.Interfaces;
using Newtonsoft.Json.Linq;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;

namespace TelmeZo
{
  public class SearchSuggestionService : BaseService, ISearchSuggestionService
  {
    private const string ApiVersion = "v2";
    private readonly IClientSession _clientSession;

    public SearchSuggestionService()
    {
      _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
      ResetService();
    }

    public void ResetService()
    {
      InitBaseApiUrl();

      // Uses Contains rather than equality for "gb", so any code containing those letters, in any
      // case, takes the BloomReach branch.
      string apiVersionUrl = (CountryCode?.ToLower().Contains("gb") ?? false) || (CountryCode?.ToLower().StartsWith("resm_") ?? false) || (CountryCode?.ToLower().StartsWith("vicm_") ?? false)
        ? _clientSession?.ContentConfig?.BloomReachAutosuggestDomain
        : $"{BaseApiUrl}/search/v2/{CountryCode}/{LanguageCode}/";

      // Every later GetAsync call resolves against the URL set here.
      InitializeApiRequestHandler(apiVersionUrl, "YOUR_API_KEY");
    }

    public Task<SearchSuggestionsResponse> GetSearchSuggestions(string keyword)
    {
      if ((CountryCode?.ToLower().Contains("gb") ?? false) || (CountryCode?.ToLower().StartsWith("resm_") ?? false) || (CountryCode?.ToLower().StartsWith("vicm_") ?? false))
      {
        var accountID = _clientSession.ContentConfig?.BloomReachAccountID;
        var domainKey = _clientSession.ContentConfig?.BloomReachDomainKey;

        // A local timestamp down to seven fractional-second digits serves as the request id.
        var requestID = DateTime.Now.ToString("yyyyMMddHHmmssfffffff");

        // The keyword is inserted without URL encoding, and view_id is only appended for the resm_
        // and vicm_ prefixes, not for gb. The domain is read here, as the content config that
        // names it arrives after the country (and ResetService) is set.
        return apiRequestHandler.GetAsync<SearchSuggestionsResponse>($"{_clientSession.ContentConfig?.BloomReachAutosuggestDomain}?account_id={accountID}&auth_key=&domain_key={domainKey}&request_id={requestID}&request_type=suggest&q={keyword}{((CountryCode?.ToLower().StartsWith("resm_") ?? false) || (CountryCode?.ToLower().StartsWith("vicm_") ?? false) ? "&view_id=" + _clientSession.Country.CountryCodeAlpha2 : string.Empty)}",
          response => response["response"]);
      }
      else
      {
        // The relative path resolves against the country and language base URL set in
        // ResetService.
        return apiRequestHandler.GetAsync<SearchSuggestionsResponse>($"autocomplete?word={keyword}",
          response => response["response"]);
      }
    }
  }
}
