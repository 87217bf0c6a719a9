/*
 * Wraps the order API for the current shopping session. Each bag, gift, voucher, promo and
 * checkout call builds its path from the session's visitor and session ids, under a base address
 * set by ResetService. GetSessionAsync reads stored ids from the local Akavache cache and asks the
 * API for a session. On success it puts the session in the shared client session and writes the
 * ids back; on failure it waits with a growing delay and signs out. The transfer methods wait for
 * any session load that GetSessionAsync started, then post and read a 302 redirect from the
 * response headers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reactive.Linq;
using System.Text;
using System.Threading.Tasks;
using Akavache;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Models;
using AlmeTix.Shared.CmsContent.Models;
using AlmeTix.Shared.CollectInStore;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.CollectInStore;
using AlmeTix.Shared.Models.Interfaces;
using AlmeTix.Shared.Models.BrariTra;
using AlmeTix.Shared.Models.PersonalisedItems;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Order;

namespace TelmeZo.Services
{
    public class OrderService : BaseService, IOrderService
    {
        private const string ApiVersion = "v2";
        private const string SubscriptionKey = "YOUR_ORDER_API_SUBSCRIPTION_KEY";
        /// <summary>
        /// Holds the last task started by GetSessionAsync so the transfers can wait for it; it
        /// starts completed, so awaiting it before any load returns at once.
        /// </summary>
        private Task _getSessionTaskInProgress = Task.CompletedTask;
        /// <summary>
        /// Counts failed session loads in a row; _retrySessionRetryTimeIncrement is the delay in
        /// milliseconds derived from it, and both go back to zero after a successful load.
        /// </summary>
        private int _retrySessionRenewal;
        private int _retrySessionRetryTimeIncrement;
        private readonly Lazy<IClientSession> _clientSession;
        private readonly IKeychainService _keychainService;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly ITaskHelper _taskHelper;
        private readonly IFeatureService _featureService;
        private readonly IEssentials _essentials;

        public Uri BaseAddress => apiRequestHandler.BaseAddress;
        /// <summary>
        /// The lazy client session is only created on the first access through this property.
        /// </summary>
        private IClientSession ClientSession => _clientSession.Value;

        public OrderService(
            IApiRequestHandler apiRequestHandler,
            Lazy<IClientSession> clientSession,
            IFeatureService featureService,
            IEssentials essentials,
            IKeychainService keychainService,
            IDateTimeProvider dateTimeProvider,
            ITaskHelper taskHelper)
            : base(apiRequestHandler)
        {
            _clientSession = clientSession;
            _featureService = featureService;
            _essentials = essentials;
            _keychainService = keychainService;
            _dateTimeProvider = dateTimeProvider;
            _taskHelper = taskHelper;
            // Sets the base address once at construction; ResetService can be called again to
            // rebuild it.
            ResetService();
        }

        public void ResetService()
        {
            InitBaseApiUrl();

            // Every relative path used below is appended to this address, built from the
            // BaseApiUrl, country and language codes current at the time of the call.
            InitializeApiRequestHandler($"{BaseApiUrl}/Order/{ApiVersion}/{CountryCode}/{LanguageCode}/", SubscriptionKey);
        }

        public Task<SessionBag> RemoveItemFromBagAsync(int lineItemId)
        {
            // The selector takes the Bag member of the response as the returned SessionBag; the
            // other bag calls that pass it work the same way.
            return apiRequestHandler.DeleteAsync<SessionBag>($"{ClientSession.CurrentSession.VisitorId}/{ClientSession.CurrentSession.SessionId}/bag/{lineItemId}",
                response => response["Bag"]);
        }

        public Task<SessionBag> UpdateBagItemAsync(int lineItemId, int? quantity, string optionNumber)
        {
            BagItemUpdate item = new BagItemUpdate
            {
                OptionNumber = optionNumber,
                Quantity = quantity
            };

            // Only the option number and quantity are sent, and quantity may be null.
            return apiRequestHandler.PostAsync<SessionBag, BagItemUpdate>($"{ClientSession.CurrentSession.VisitorId}/{ClientSession.CurrentSession.SessionId}/bagp/{lineItemId}",
                item,
                response => response["Bag"],
                null,
                null,
                true);
        }

        public Task GetSessionAsync()
        {
            // The task is stored before it is returned, so TransferSessionToCheckout and
            // TransferSessionToAccount, which await the field, wait for a load that is still
            // running.
            _getSessionTaskInProgress = GetSessionInternalAsync();
            return _getSessionTaskInProgress;
        }

        private async Task GetSessionInternalAsync()
        {
            // If reading a key errors, for example when it was never stored, Catch substitutes an
            // empty string, so a first run asks for a session with empty ids.
            string visitorId = await Akavache.BlobCache.LocalMachine.GetObject<string>("visitorId").Catch(Observable.Return("")).GetAwaiter();
            string sessionId = await Akavache.BlobCache.LocalMachine.GetObject<string>("sessionId").Catch(Observable.Return("")).GetAwaiter();

            Session sessionResult = await GetSession(visitorId, sessionId);

            if (sessionResult == null)
            {
                _retrySessionRenewal++;

                // Worked example: after the first failure the delay is 1000 ms and after the third
                // 3000 ms; it reaches 60000 ms on the 60th failure, and from then on this check
                // stops it growing, so the wait is capped there.
                if (_retrySessionRetryTimeIncrement < 60000)
                {
                    _retrySessionRetryTimeIncrement = 1000 * _retrySessionRenewal;
                }

                await _taskHelper.Delay(_retrySessionRetryTimeIncrement);
                // After the wait the user is signed out, and the method returns without touching
                // the current session.
                await _keychainService.HardSignOut();
                return;
            }

            _retrySessionRetryTimeIncrement = 0;
            _retrySessionRenewal = 0;

            // The session is assigned on the main thread, then its ids are written back so the
            // next load reuses them; a missing id is stored as an empty string.
            await _essentials.InvokeOnMainThreadAsync(async () =>
                {
                    ClientSession.CurrentSession = sessionResult;

                    await BlobCache.LocalMachine.InsertObject("sessionId", ClientSession?.CurrentSession.SessionId ?? string.Empty);
                    await BlobCache.LocalMachine.InsertObject("visitorId", ClientSession.CurrentSession?.VisitorId ?? string.Empty);
                }
            );
        }

        private async Task<Session> GetSession(string visitorId, string sessionId)
        {
            // With a session id the query carries it, so visitor v1 and session s9 give
            // v1?NextSessionId=s9; with an empty session id the path is just the visitor id.
            string url = !string.IsNullOrEmpty(sessionId) ? $"{visitorId}?NextSessionId={sessionId}" : visitorId;

            Task<Session> sessionTask = apiRequestHandler.GetAsync<Session>(url);

            // The request is awaited through TaskRunner.RunSafe and its result is read afterwards;
            // a null result is what the caller treats as a failed load.
            await TaskRunner.RunSafe(sessionTask);

            return sessionTask.Result;
        }

        public async Task<SessionBag> AddItemsToBagAsync(IEnumerable<BagItem> items)
        {
            // Starts a session first when none exists, since every path below needs its ids.
            if (ClientSession?.CurrentSession == null)
            {
                await ClientSession.InitAsync();
            }

            SessionBag sessionBag = null;

            // Items are split by whether their OriginUrl is a configurable product page; both
            // Where calls are lazy and run against items again each time they are enumerated.
            IEnumerable<BagItem> configurableProductItems = items.Where(i => ClientSession.AppConfig.IsConfigurablePDP(i.OriginUrl));
            IEnumerable<BagItem> standardItems = items.Where(i => !ClientSession.AppConfig.IsConfigurablePDP(i.OriginUrl));

            if (configurableProductItems != null && configurableProductItems.Count() > 0)
            {
                // Configurable items go out one request each through the link endpoint, and
                // sessionBag keeps only the last response.
                foreach (BagItem item in configurableProductItems)
                {
                    sessionBag = await AddLinkedItemToBagAsync(item);
                }
            }

            if (standardItems != null && standardItems.Count() > 0)
            {
                // Standard items are sent together in one list; if both groups are present this
                // response replaces the one from the loop, and with no items at all the method
                // returns null.
                sessionBag = await apiRequestHandler.PostAsync<SessionBag, List<BagItem>>($"{ClientSession.CurrentSession.VisitorId}/{ClientSession.CurrentSession.SessionId}/bag", 
                    standardItems.ToList(), 
                    response => response["Bag"],
                    null,
                    apiRequestHandler.BuildPreProcessTasks(),
                    true);
            }

            return sessionBag;
        }

        public async Task<RedirectData> TransferToApplePay()
        {
            string visitorId = ClientSession.CurrentSession?.VisitorId;
            string sessionId = ClientSession.CurrentSession?.SessionId;
            if (visitorId == null || sessionId == null)
            {
                // Without both ids there is nothing to transfer, so null is returned instead of a
                // RedirectData.
                return null;
            }

            string url = $"{visitorId}/{sessionId}/ApplePayExpress";
            RedirectData data = null;
            // The body is not parsed; data is filled only if the handler invokes the header
            // callback, otherwise it stays null.
            await apiRequestHandler.GetAsync<RedirectData>(url, parseContent: false, requireHeadersAction: (headers, statusCode) => data = GetRedirectDataFromHeaders(headers, statusCode));

            return data;
        }

        public async Task<RedirectData> TransferSessionToCheckout(string continueShoppingUrl, string homeUrl, string gaAccountKey)
        {
            // Waits for a session load started by GetSessionAsync, so the ids read next come from
            // it.
            await _getSessionTaskInProgress;

            string visitorId = ClientSession.CurrentSession?.VisitorId;
            string sessionId = ClientSession.CurrentSession?.SessionId;
            if (visitorId == null || sessionId == null)
            {
                return null;
            }

            string taskUrl = $"{visitorId}/{sessionId}/checkout/app";
            // Appends a /promo/ segment only when GetPromoCode finds a usable code; otherwise
            // nothing is added.
            taskUrl += GetPromoCode();

            SessionTransferData dataToSend = new SessionTransferData
            {
                HomeUrl = homeUrl,
                ContinueShoppingUrl = continueShoppingUrl,
                ShoppingBagUrl = "http://app.shop.example/",
                GAAccount = gaAccountKey
            };

            RedirectData data = null;
            // No response selector is given; the result comes only from the headers, through the
            // callback.
            await apiRequestHandler.PostAsync<object, SessionTransferData>(taskUrl, dataToSend, null, (headers, statusCode) => data = GetRedirectDataFromHeaders(headers, statusCode), null, false);

            return data;
        }

        public async Task<RedirectData> TransferSessionToAccount()
        {
            await _getSessionTaskInProgress;

            string visitorId = ClientSession.CurrentSession?.VisitorId;
            string sessionId = ClientSession.CurrentSession?.SessionId;
            if (visitorId == null || sessionId == null)
            {
                return null;
            }

            string taskUrl = $"{visitorId}/{sessionId}/account/app";

            // Sent with every property left at its default, unlike the checkout transfer.
            SessionTransferData dataToSend = new SessionTransferData();

            RedirectData data = null;
            await apiRequestHandler.PostAsync<object, SessionTransferData>(taskUrl, dataToSend, null, (headers, statusCode) => data = GetRedirectDataFromHeaders(headers, statusCode), null, false);

            return data;
        }

        private static RedirectData GetRedirectDataFromHeaders(System.Net.Http.Headers.HttpResponseHeaders headers, System.Net.HttpStatusCode statusCode)
        {
            RedirectData data = new RedirectData();
            // Returns an empty, non-null RedirectData unless the status is 302 Found with headers,
            // in which case the headers and their Location are kept.
            if (headers != null && statusCode == HttpStatusCode.Redirect)
            {
                data.Headers = headers;
                data.RedirectUri = headers.Location;
            }

            return data;
        }

        private string GetPromoCode()
        {
            // No suffix is added when the session has no code or the PromotionalCode feature is
            // off.
            if (string.IsNullOrWhiteSpace(ClientSession.CurrentSession?.PromoCode)
                || !_featureService.IsFeatureActive("PromotionalCode"))
            {
                return string.Empty;
            }

            // Each of these characters is removed before the code goes into the URL path. For
            // example, the code AB 12/3 becomes AB123 and the suffix /promo/AB123, while a code
            // made only of these characters yields an empty suffix.
            string[] specialChars = new string[] { " ", ";", "/", "?", ":", "@", "&", "=", "+", "$", ",", "{", "}", "|", "\\", "^", "[", "]", "`" };
            StringBuilder sb = new StringBuilder(ClientSession.CurrentSession?.PromoCode);
            foreach (string character in specialChars)
            {
                sb.Replace(character, string.Empty);
            }
            if (string.IsNullOrWhiteSpace(sb.ToString()))
            {
                return string.Empty;
            }

            return string.Format("/promo/{0}", sb);
        }

        public Task<SessionBag> GetBagAsync()
        {
            return apiRequestHandler.GetAsync<SessionBag>($"{ClientSession.CurrentSession.VisitorId}/{ClientSession.CurrentSession.SessionId}/bag",
                response => response["Bag"],
                allowNoContent: true);
        }

        public Task<SessionBag> MergeBagAsync(string sourceSessionID)
        {
            // A call less than 1000 ms after the previous merge, for example 600 ms later, returns
            // a completed null task and sends no request. The timestamp is set before the request,
            // so it counts even if that request fails.
            if (ClientSession.LastTimeMergeBagHappened != null
                && (_dateTimeProvider.Now - ClientSession.LastTimeMergeBagHappened)?.TotalMilliseconds < 1000)
            {
                return Task.FromResult<SessionBag>(null);
            }

            ClientSession.LastTimeMergeBagHappened = _dateTimeProvider.Now;
            return apiRequestHandler.PutAsync<SessionBag>($"{ClientSession.CurrentSession.VisitorId}/{ClientSession.CurrentSession.SessionId}/MergeShoppingBag?SourceNextSessionId={sourceSessionID}",
                response => response["Bag"]);
        }

        private Task<SessionBag> AddLinkedItemToBagAsync(BagItem item)
        {
            // Wraps the item in an AppSavedItem for the link endpoint that configurable products
            // use.
            return apiRequestHandler.PostAsync<SessionBag, AppSavedItem>($"{ClientSession.CurrentSession.VisitorId}/{ClientSession.CurrentSession.SessionId}/linkTobag",
                new AppSavedItem(item),
                response => response["Bag"],
                null,
                null,
                true);
        }

        public Task<BrariTraAccountDetailsResponse> GetBrariTraAccountDetailsResponse()
        {
            return apiRequestHandler.GetAsync<BrariTraAccountDetailsResponse>($"{ClientSession.CurrentSession.VisitorId}/{ClientSession.CurrentSession.SessionId}/brariTraDetails");
        }

        public Task<SessionBag> AddCustomItemToBagAsync(CustomItemModel customItemModel)
        {
            // No selector is passed here, unlike the calls that pick the Bag member of the
            // response.
            return apiRequestHandler.PostAsync<SessionBag, CustomItemModel>($"{ClientSession.CurrentSession.VisitorId}/{ClientSession.CurrentSession.SessionId}/AddCustomItem", customItemModel, null, null, null, false);
        }

        public Task<SessionBag> AddGiftToBagAsync(int lineItemId)
        {
            // Adds a gift to an existing line item by its id; no body is sent.
            return apiRequestHandler.PostAsync<SessionBag>($"{ClientSession.CurrentSession.VisitorId}/" + $"{ClientSession.CurrentSession.SessionId}/bag/addgift/{lineItemId}");
        }

        public Task<SessionBag> RemoveGiftFromBagAsync(int lineItemId)
        {
            return apiRequestHandler.DeleteAsync<SessionBag>($"{ClientSession.CurrentSession.VisitorId}/" + $"{ClientSession.CurrentSession.SessionId}/bag/removegift/{lineItemId}");
        }

        public Task<SessionBagCollectInStore> AddCollectInStoreItemToBagAsync(CollectInStoreTodayItem collectInStoreTodayItem)
        {
            return apiRequestHandler.PostAsync<SessionBagCollectInStore, CollectInStoreTodayItem>($"{ClientSession.CurrentSession.VisitorId}/{ClientSession.CurrentSession.SessionId}/AddCistItem", collectInStoreTodayItem, null, null, null, false);
        }

        public Task<bool> UpdateSubscribeToNewsletter(string emailAddress, bool subscribed)
        {
            // The email and the flag go into the path as segments, and the bool is written as True
            // or False.
            return apiRequestHandler.PostAsync<bool>($"{ClientSession.CurrentSession.VisitorId}/" + $"{ClientSession.CurrentSession.SessionId}/UpdateBITN/{emailAddress}/{subscribed}");
        }

        public Task<SessionBag> RemoveCustomItemFromBagAsync(int lineItemId)
        {
            return apiRequestHandler.DeleteAsync<SessionBag>($"{ClientSession.CurrentSession.VisitorId}/" + $"{ClientSession.CurrentSession.SessionId}/bag/removecustomitemfrombag/{lineItemId}");
        }

        public async Task<SessionBag> AddEvoucherToBagAsync(EvoucherBagItem evoucherBagItem)
        {
            // Like AddItemsToBagAsync, starts a session first if none exists.
            if (ClientSession?.CurrentSession == null)
            {
                await ClientSession.InitAsync();
            }
            return await apiRequestHandler.PostAsync<SessionBag, EvoucherBagItem>($"{ClientSession.CurrentSession.VisitorId}/{ClientSession.CurrentSession.SessionId}/bag/addegiftvoucher", 
                evoucherBagItem,
                response => response["Bag"],
                null,
                apiRequestHandler.BuildPreProcessTasks(),
                true);
        }

        public Task<SessionBag> AddGiftCardToBagAsync(CustomItemModel customItemModel)
        {
            return apiRequestHandler.PostAsync<SessionBag, CustomItemModel>($"{ClientSession.CurrentSession.VisitorId}/{ClientSession.CurrentSession.SessionId}/AddGiftCardToBag", customItemModel, null, null, null, false);
        }

        public async Task<BannerCalculationResponse> GetBannerCalculationAsync(CreditBannerCalculatorDataModel data)
        {
            // The query values come straight from data, and skipCaching is set for this call.
            return await apiRequestHandler.GetAsync<BannerCalculationResponse>($"Calculations/GetCreditBannerCalculation?BannerID={data.BannerId}&Price={data.Price}&BannerType={data.BannerType}", skipCaching: true);
        }

        public async Task<string> ApplyPromoCodeAsync(string promoCode)
        {
            // Posts the code as given, without the character stripping that GetPromoCode applies
            // to checkout URLs.
            return await apiRequestHandler.PostAsync<string, string>($"{ClientSession.CurrentSession.VisitorId}/{ClientSession.CurrentSession.SessionId}/applyPromotionCode", promoCode, null, null, null, false);
        }
    }
}
