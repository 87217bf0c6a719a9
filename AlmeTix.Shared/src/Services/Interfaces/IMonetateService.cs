using AlmeTix.Shared.Configuration;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.CollectInStore;
using AlmeTix.Shared.Models.Monetate;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlmeTix.Shared.Services.Interfaces
{
    /// <summary>
    /// Supports Monetate interactions.
    /// </summary>
    public interface IMonetateService
    {
        /// <summary>
        /// Returns a list of enabled features for the the provided rpid and page type.
        /// </summary>
        /// <param name="contentConfiguration">Configuration for which to request the features.</param>
        /// <param name="customVariables">Any context variables required for the features.</param>
        /// <param name="rpid">Request person id. If not specified then one will be generated.</param>
        /// <param name="requestMonetateFeatures">Should the request return monetate features. Defaults to false.</param>
        /// <returns>A list of feature strings which can be matched against the string from a content feature flag attribute.</returns>
        Task<IEnumerable<string>> GetEnabledFeaturesAsync(IContentConfiguration contentConfiguration, Dictionary<string, string> customVariables, bool requestMonetateFeatures = false, string rpid = "");

        /// <summary>
        /// Obtain a Monetate decision response for the specified page type, and optionally product code.
        /// </summary>
        /// <param name="pageType">Page type to parse.</param>
        /// <param name="productCode">Product code, if required.</param>
        /// <returns>List of any enabled features on the page.</returns>
        Task<MonetateDecisionResponse> GetDecisionResponse(MonetatePageType pageType, string productCode = null);

        /// <summary>
        /// Loops through an Monetate decision response to find page content, if present.
        /// </summary>
        /// <param name="response">Monetate page response.</param>
        /// <returns>Structured data representing page markup, options and "A"/"B" testing data.</returns>
        MonetatePageContent FilterPageContent(MonetateDecisionResponse response);
        /// <summary>
        /// Extracts banner data from a decision response; each Filter method reads an already
        /// fetched response and makes no request of its own.
        /// </summary>
        MonetateBannerContentData FilterBannerContent(MonetateDecisionResponse response);
        /// <summary>
        /// Returns the countdown timer content found in the decision response as a string.
        /// </summary>
        string FilterCountdownTimerContent(MonetateDecisionResponse response);
        /// <summary>
        /// Fetches recommendation product feeds for the page type, and for a single product when a
        /// code is given.
        /// </summary>
        Task<List<MonetateProductFeed>> GetIntelRecs(MonetatePageType pageType, string productCode = null);
        /// <summary>
        /// Asks about same-day collect-in-store availability for one product option near the given
        /// postcode.
        /// </summary>
        Task<CollectInStoreResponse> GetCollectInStoreTodayResponse(string productOptionCode, string postcode);
        /// <summary>
        /// Sends an analytics event to track a view of a page specified by the instance of <paramref name="pageType"/> provided.
        /// </summary>
        /// <param name="pageType">Instance representing the type of page being tracked.</param>
        /// <returns>An awaitable task.</returns>
        Task TrackPageView(MonetatePageType pageType);

        /// <summary>
        /// Sends an analytics event to track a view of a page specified by the instance of <see cref="MonetatePageType.ShoppingBag"/>.
        /// </summary>
        Task TrackShoppingBag();

        /// <summary>
        /// Tracks the given product codes as viewed in a single call.
        /// </summary>
        Task TrackProductsViewed(List<string> productCodes);
        /// <summary>
        /// Reports a completed order from the bag contents, together with the transaction id and
        /// currency code.
        /// </summary>
        Task TrackOrderComplete(SessionBag bag, string transactionID, string currency);
        Task<CountDownTimerResponse> GetCountDownTimerDataAsync(string productCode);
        /// <summary>
        /// Runs the banner action, with the variable supplying the action's argument.
        /// </summary>
        void ExecuteBannerAction(MonetateBannerAction action, string variable);
        /// <summary>
        /// Clears any state held by the service, for example when the session is reset.
        /// </summary>
        void ResetService();
    }
}
