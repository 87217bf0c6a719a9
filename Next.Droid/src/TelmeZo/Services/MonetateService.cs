/*
 * Builds event requests for a personalisation decision engine, posts them through the inherited
 * apiRequestHandler, and turns the responses into feature lists, recommendation ribbons, banner
 * data and countdown end times. A set of private helpers each build one event (decision, custom
 * variables, page view, product view, product detail, cart). The request-building methods gather
 * these into a MonetateRequest after AssignMonetateID has copied any locally cached engine id onto
 * it. GetEnabledFeaturesAsync saves the id the engine returns in BlobCache.LocalMachine and keeps
 * the engine's features in _cachedMonetateFeatures for later calls that don't refetch. Countdown
 * timer data comes from a separate endpoint under the web root URL and is gated by a region flag
 * that stays cached until ResetService. Banner taps go to the web action service first and
 * otherwise become messenger messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using Newtonsoft.Json.Linq;
using TelmeZo.Enumerations;
using TelmeZo.Messages.Monetate;
using TelmeZo.Messages.Braritra;
using TelmeZo.Models.Monetate;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.Configuration;
using Features = AlmeTix.Shared.Constants.FeatureConstants;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.CollectInStore;
using AlmeTix.Shared.Models.Monetate;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.NavigationUrlParser;
using AlmeTix.Shared.Services.Order;
using NavigationUrlType = AlmeTix.Shared.Services.NavigationUrlParser.NavigationUrlType;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services;
using System.Reactive;
using Akavache;
using Newtonsoft.Json;
using System.Net.Http;
using TelmeZo.Helpers;
using AlmeTix.Shared.Enumerations.Monetate;
using System.Reactive.Linq;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.ImageManagement;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Providers.SupportProviders;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace TelmeZo.Services
{
    public class MonetateService : BaseService, IMonetateService
    {
        private string CountdownTimerBaseUrl
        {
            get
            {
                var country = _clientSession.AppConfig?.WebRootUrl?.TrimEnd('/').ToLowerInvariant() ?? string.Empty;
                
                if (string.IsNullOrEmpty(country))
                {
                    return country;
                }
                
                if (country.Contains("preprod") || country.Contains("uat"))
                {
                    country = country.Replace("www.", ""); //turn the url into non www so doesnt conflict with webrootUrl content
                }
                
                if (country.Contains("http://")) //next land url is in http:// format for some place so mmaking sure it is correct format
                {
                    country = country.Replace("http","https");
                }
                
                return country;
            }
        }

        /// <summary>
        /// Features the engine enabled on the last successful fetch in GetEnabledFeaturesAsync.
        /// They are merged into the result whenever that method doesn't refetch. Each fetch clears
        /// them first, so a failed fetch leaves the list empty. ResetService does not clear it.
        /// </summary>
        private List<string> _cachedMonetateFeatures = new();

        /// <summary>
        /// URL types that ExecuteBannerAction treats as handled by the web action service; any
        /// other returned type falls back to NavigateBasedOnBannerAction.
        /// </summary>
        private readonly HashSet<NavigationUrlType> _supportedUrlTypes = new() { NavigationUrlType.ExternalWeb, NavigationUrlType.Browser };
        /// <summary>
        /// Default engine URL, written into AppConfig.DecisionEngineUrl by GetEnabledFeaturesAsync
        /// when the config has none.
        /// </summary>
        private const string MonetateDecisionEngineUrl = "https://engine.monetate.net/api/engine/v1/decide/next";
        /// <summary>
        /// Tri-state region flag for countdown timers: null means not yet known and is re-queried
        /// on the next call, while true or false is kept until ResetService sets it back to null.
        /// </summary>
        private bool? _isCountDownTimerEnabledForRegion;

        private readonly IClientSession _clientSession;
        private readonly IItemCodeFormatProvider _itemCodeFormatProvider;
        private readonly IFeatureService _featureService;
        private readonly ITranslationProvider _translationProvider;
        private readonly ITinyMessengerHub _messageHubPublisherService;
        private readonly IWebActionService _webActionService;
        private readonly IAkamaiImageryHelper _akamaiImageryHelper;
        private readonly IConnectivityHelper _connectivityHelper;
        private readonly ILoggingProvider _loggingProvider;
        private readonly IAppValueProvider _valueProvider;
        
        public MonetateService(
            IApiRequestHandler apiRequestHandler,
            IClientSession clientSession,
            IItemCodeFormatProvider itemCodeFormatProvider,
            IFeatureService featureService,
            ITranslationProvider translationProvider,
            ITinyMessengerHub messageHubPublisherService,
            IWebActionService webActionService,
            IAkamaiImageryHelper akamaiImageryHelper,
            IConnectivityHelper connectivityHelper,
            ILoggingProvider loggingProvider,
            IAppValueProvider valueProvider) : base(apiRequestHandler)
        {
            _itemCodeFormatProvider = itemCodeFormatProvider;
            _clientSession = clientSession;
            _featureService = featureService;
            _translationProvider = translationProvider;
            _messageHubPublisherService = messageHubPublisherService;
            _webActionService = webActionService;
            _akamaiImageryHelper = akamaiImageryHelper;
            _connectivityHelper = connectivityHelper;
            _loggingProvider = loggingProvider;
            _valueProvider = valueProvider;
            // Runs the same reset the public ResetService performs, so a new instance starts with
            // the countdown region flag unknown.
            ResetService();
        }

        public void ResetService()
        {
			InitializeApiRequestHandler();
            // Forces GetCountDownTimerDataAsync to ask the countdown endpoint again on its next
            // call.
            _isCountDownTimerEnabledForRegion = null;
        }

        /// <summary>
        /// Turns each dictionary entry into a variable/value pair of the event. An empty dictionary
        /// gives an empty customVariables array.
        /// </summary>
        private static MonetateEvent CustomVariablesEvent(Dictionary<string, string> variableValuePairs)
        {
            // Keys and Values are enumerated from the same unchanged dictionary, so index i of
            // both arrays belongs to the same entry.
            var variables = variableValuePairs.Keys.ToArray();
            var values = variableValuePairs.Values.ToArray();

            // The empty array set here is overwritten below; it only matters if the loop were
            // skipped before the final assignment.
            var customVariablesEvent = new MonetateCustomVariablesEvent
            {
                customVariables = Array.Empty<MonetateCustomVariables>()
            };

            var customVariables = new List<MonetateCustomVariables>();

            for (var index = 0; index < variables.Length; index++)
            {
                customVariables.Add(new MonetateCustomVariables
                {
                    variable = variables[index],
                    value = values[index]
                });
            }

            customVariablesEvent.customVariables = customVariables.ToArray();

            return customVariablesEvent;
        }

        /// <summary>
        /// Used only when ExecuteBannerAction finds the URL is not one of the supported web types.
        /// Each case publishes one message on the TinyMessenger hub. A null variable becomes an
        /// empty string. Actions not listed here do nothing.
        /// </summary>
        private void NavigateBasedOnBannerAction(MonetateBannerAction actionType, string variable)
        {
            switch (actionType)
            {
                case MonetateBannerAction.Link:
                    var variableString = variable ?? string.Empty;
                    var productSelectedMessage = new ProductSelectedMessage(null, variableString);
                    _messageHubPublisherService.PublishMessage(productSelectedMessage);
                    break;
                case MonetateBannerAction.NextCredit:
                    var nextCreditThreadUrl = variable ?? string.Empty;
                    var launchExternalUrlMessage = new LaunchExternalUrlMessage(null, nextCreditThreadUrl);
                    _messageHubPublisherService.PublishMessage(launchExternalUrlMessage);
                    break;
                // This action ignores variable and always starts the application with the "credit"
                // target as a customer who is not existing.
                case MonetateBannerAction.StartBrariTraApplication:
                    var initiateBrariTraMessage = new InitiateBrariTraMessage()
                    {
                        TargetURL = "credit",
                        ExistingNPCustomer = false
                    };
                    _messageHubPublisherService.PublishMessage(initiateBrariTraMessage);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads account, domain and instance from AppConfig, which GetEnabledFeaturesAsync may
        /// have filled for "gb". The decisionTypes array chooses what the engine returns: JSON
        /// alone for features and purchases, Recommendation alone for recs, or both for page
        /// content.
        /// </summary>
        private MonetateEvent DecisionEvent(string[] decisionTypes)
        {
            return new MonetateDecisionEvent
            {
                account = _clientSession.AppConfig.IntelRecAccount,
                domain = _clientSession.AppConfig.IntelRecDomain,
                instance = _clientSession.AppConfig.IntelRecInstance,
                requestId = "ABC123",
                actionTypes = decisionTypes,
            };
        }

        /// <summary>
        /// The event's url is the country's SearchCriteriaBaseUrl with an empty path. pageType is
        /// sent as the enum member name.
        /// </summary>
        private MonetateEvent PageViewedEvent(MonetatePageType pageType)
        {
            var webRootUrl = _clientSession?.Country?.SearchCriteriaBaseUrl;
            return new MonetatePageViewEvent
            {
                url = webRootUrl,
                path = string.Empty,
                pageType = pageType.ToString()
            };
        }

        /// <summary>
        /// Every code is reformatted through AddDashesInItemCode before it is sent.
        /// </summary>
        private MonetateEvent ProductViewedEvent(List<string> productCodes)
        {
            return new MonetateProductViewEvent
            {
                products = productCodes.Select(x => _itemCodeFormatProvider.AddDashesInItemCode(x)).ToArray()
            };
        }

        /// <summary>
        /// Maps each bag item to a cart line. pid is the dashed item number and sku is the raw one,
        /// and currency is fixed to "GBP". If the session, bag or item list is null, cartLines is
        /// null. Callers therefore check cartLines before adding the event.
        /// </summary>
        private MonetateCartEvent CreateCartLinesEvent()
        {
            var cartLines = _clientSession?.CurrentSession?.Bag?.Items?.Select(bi => new MonetateCartLine
            {
                pid = _itemCodeFormatProvider.AddDashesInItemCode(bi?.ItemNumber),
                quantity = bi.Quantity,
                value = bi.Price,
                sku = bi.ItemNumber,
                currency = "GBP",
            });

            return new MonetateCartEvent
            {
                cartLines = cartLines?.ToArray()
            };
        }
        
        /// <summary>
        /// Wraps one dashed product code as the single product of a product-detail event.
        /// GetIntelRecs uses it only for the Bag and PDP pages.
        /// </summary>
        private MonetateEvent ProductDetailsEvent(string productCode)
        {
            var productDetailEvent = new MonetateProductDetailEvent();

            productDetailEvent.products = new[]
            {
                new MonetateProductModel()
                {
                    productId = _itemCodeFormatProvider.AddDashesInItemCode(productCode)
                }
            };

            return productDetailEvent;
        }

        /// <summary>
        /// Posts without a response filter, so the whole body is read into the unfiltered model.
        /// That model includes meta, which is where GetEnabledFeaturesAsync reads monetateId.
        /// </summary>
        public virtual async Task<MonetateDecisionResponseUnfiltered> RequestMonetateFeatures(MonetateRequest monetateRequest)
        {
            return await apiRequestHandler.PostAsync<MonetateDecisionResponseUnfiltered, MonetateRequest>(_clientSession.AppConfig.DecisionEngineUrl, monetateRequest);
        }
        
        /// <summary>
        /// Same post as RequestMonetateFeatures, but the filter selects the body's "data" member,
        /// so only the decision responses are deserialized.
        /// </summary>
        public virtual async Task<MonetateDecisionResponse> RequestMonetateContent(MonetateRequest monetateRequest)
        {
            return await apiRequestHandler.PostAsync<MonetateDecisionResponse, MonetateRequest>(
                _clientSession.AppConfig.DecisionEngineUrl,
                monetateRequest, 
                filter => filter["data"]);
        }

        /// <summary>
        /// Reads the engine id saved by GetEnabledFeaturesAsync. Observable.Catch turns a read
        /// error, such as a missing key, into an empty string. An empty result leaves
        /// request.monetateId as the constructor set it.
        /// </summary>
        private static async Task AssignMonetateID(MonetateRequest request)
        {
            string monetateId = await Observable.Catch(BlobCache.LocalMachine.GetObject<string>("MonetateId"), Observable.Return(""));
            if (!string.IsNullOrEmpty(monetateId)) { request.monetateId= monetateId;}
        }
        
        /// <summary>
        /// Returns the content configuration's FeatureInclusions merged with engine-enabled
        /// features, de-duplicated. It fetches from the engine only when requestMonetateFeatures is
        /// true and the request has a customerId. Otherwise it merges the cached list from the last
        /// fetch. For example, inclusions {a,b} and engine features {b,c} give {a,b,c}, and {b,c}
        /// is cached. A null AppConfig or null FeatureInclusions gives an empty sequence.
        /// </summary>
        public async Task<IEnumerable<string>> GetEnabledFeaturesAsync(IContentConfiguration contentConfiguration, Dictionary<string,string> customVariables, bool requestMonetateFeatures = false, string rpid = "")
        {
            if (_clientSession.AppConfig is null)
            {
                return Array.Empty<string>();
            }
            
            //Initialising with empty list to avoid null ref
            var monetateFeatures = Enumerable.Empty<string>();
            
            // We should default the url if we're using Monetate
            // on a builder that's running legacy Connect config
            if (string.IsNullOrEmpty(_clientSession.AppConfig.DecisionEngineUrl))
            {
                // This default is written into the shared AppConfig, so every later call and every
                // DecisionEvent sees it. For "gb" the account fields are also set here.
                _clientSession.AppConfig.DecisionEngineUrl = MonetateDecisionEngineUrl;

                if (_clientSession.Country.CountryCode.Equals("gb", StringComparison.OrdinalIgnoreCase))
                {
                    _clientSession.AppConfig.IntelRecDomain = "shop.example";
                    _clientSession.AppConfig.IntelRecAccount = "MONETATE_ACCOUNT_ID";
                    _clientSession.AppConfig.IntelRecInstance = "p";
                }
            }

            // DecisionEngineUrl is non-empty by this point, so in practice this branch runs
            // whenever FeatureInclusions is non-null.
            if ((!string.IsNullOrEmpty(_clientSession.AppConfig.DecisionEngineUrl) || requestMonetateFeatures) && contentConfiguration?.FeatureInclusions != null)
            {
                var monetateRequest = new MonetateRequest(rpid);
                await AssignMonetateID(monetateRequest);

                // If the request has no customerId, no call is made and the cached features from
                // an earlier fetch are used.
                if (!string.IsNullOrEmpty(monetateRequest.customerId))
                {
                    var events = new List<MonetateEvent>
                    {
                        DecisionEvent(new[] { MonetateDecisionType.JSON }),
                        CustomVariablesEvent(customVariables)
                    };
                    monetateRequest.events = events.ToArray();

                    if (requestMonetateFeatures)
                    {
                        // The cache is cleared before the request, so if the request fails or
                        // returns nothing the cache stays empty until the next successful fetch.
                        _cachedMonetateFeatures?.Clear();

                        var monetateResponse = RequestMonetateFeatures(monetateRequest);
                        await(TaskRunner.RunSafe(monetateResponse));
                        // The baseline result is the de-duplicated inclusions alone. It is kept
                        // when the task faulted, was cancelled or returned null.
                        monetateFeatures = contentConfiguration.FeatureInclusions.Distinct();

                        if (monetateResponse.IsCompleted && !monetateResponse.IsFaulted && !monetateResponse.IsCanceled && monetateResponse.Result != null)
                        {
                            var monetateId = monetateResponse.Result.meta?.monetateId;

                            //To get the personalised content even while device offline
                            if (!string.IsNullOrEmpty(monetateId))
                            {
                                // Saves the returned id so AssignMonetateID can send it on later
                                // requests, including requests made while offline.
                                await BlobCache.LocalMachine.InsertObject("MonetateId", monetateId);
                            }

                            // Gathers features only from actions whose controlGroupType is Enabled
                            // and that carry a features list, then removes duplicates. A null data
                            // or responses leaves features null.
                            var features= monetateResponse.Result.data
                                ?.responses
                                ?.Where(r => r.actions != null)
                                .SelectMany(r => r.actions.Where(a => a.json?.controlGroupType == ControlGroupTypes.Enabled))
                                .Where(a => a.json?.features != null)
                                .SelectMany(a => a.json.features)
                                ?.Distinct();

                            if (features != null)
                            {
                                monetateFeatures = contentConfiguration.FeatureInclusions.Concat(features).Distinct();
                            }

                            _cachedMonetateFeatures = features?.ToList() ?? new List<string>();
                        }
                    }
                    else
                    {
                        // Without a refetch, the result relies on _cachedMonetateFeatures from an
                        // earlier call in this instance.
                        monetateFeatures = contentConfiguration.FeatureInclusions.Concat(_cachedMonetateFeatures).Distinct();
                    }
                }
                else
                {
                    //if customer id is empty we should not call monetate
                    monetateFeatures = contentConfiguration.FeatureInclusions.Concat(_cachedMonetateFeatures).Distinct();
                }
            }

            return monetateFeatures;
        }

        /// <summary>
        /// Returns null when none of the ribbon, countdown or banner flags is active, or when no
        /// engine URL is set, so callers must handle null. Otherwise it posts one request asking
        /// for JSON and recommendations with a page-view event. A product-viewed event is added if
        /// productCode is given, and a cart event if the bag has lines.
        /// </summary>
        public virtual async Task<MonetateDecisionResponse> GetDecisionResponse(MonetatePageType pageType, string productCode = null)
        {
            if (!IsAnyMonetateFeatureActive())
            {
                return null;
            }

            if (string.IsNullOrEmpty(_clientSession.AppConfig.DecisionEngineUrl))
            {
                return null;
            }

            // Unlike GetIntelRecs and the Track methods, this request is built with the RPId from
            // the app cookies.
            var rpid = _clientSession.AppCookies?.RPId;
            var monetateRequest = new MonetateRequest(rpid);
            await AssignMonetateID(monetateRequest);
            
            var events = new List<MonetateEvent>
            {
                DecisionEvent(new[] { MonetateDecisionType.JSON, MonetateDecisionType.Recommendation }),
                PageViewedEvent(pageType)
            };

            if (!string.IsNullOrEmpty(productCode))
            {
                events.Add(ProductViewedEvent(new List<string> { productCode }));
            }

            var cartEvent = CreateCartLinesEvent();
            if (cartEvent?.cartLines?.Any() == true)
            {
                events.Add(cartEvent);
            }

            monetateRequest.events = events.ToArray();

            var decisionResponse = await RequestMonetateContent(monetateRequest);
            return decisionResponse;
        }

        /// <summary>
        /// Each part of the page content is filled only when its feature flag is active; the other
        /// parts keep their defaults. Filtering countdown content also publishes a
        /// CountdownTimerEndTimeMessage when an end time is found.
        /// </summary>
        public MonetatePageContent FilterPageContent(MonetateDecisionResponse response) 
        {
            var pageContent = new MonetatePageContent();

            if (_featureService.IsFeatureActive(Features.IntelRecsRibbons)) 
            {
                pageContent.RecommendationLists = FilterRecommendationLists(response);
            }

            if (_featureService.IsFeatureActive(Features.MonetateBanners)) 
            {
                pageContent.BannerContent = FilterBannerContent(response);
            }

            if (_featureService.IsFeatureActive(Features.CountDownTimers))
            {
                pageContent.CountdownEndTime = FilterCountdownTimerContent(response);
            }
            
            return pageContent;
        }

        /// <summary>
        /// Looks only at the first response and takes the first OmnichannelJson action that has an
        /// imageURL. It returns null when there is no such action. The action type match here is
        /// case-sensitive, unlike the countdown filter.
        /// </summary>
        public MonetateBannerContentData FilterBannerContent(MonetateDecisionResponse response)
        {
            var actionResponse = response?.responses?.FirstOrDefault()?.actions?.Where(a => a.actionType == MonetateBannerTypes.OmnichannelJson && !string.IsNullOrEmpty(a?.json.imageURL)).FirstOrDefault();
            // Credit-page banners are hidden unless BrariTra is active.
            if ( actionResponse?.json?.messageType?.Equals(MonetateBannerContentMessageType.NextCreditWebPage.ToString()) is true && !_featureService.IsFeatureActive(Features.BrariTra))
            {
                return null;
            }
            return actionResponse == null ? null : new MonetateBannerContentData
            {
                ImageURL = actionResponse?.json?.imageURL,
                MessageType = actionResponse?.json?.messageType,
                Variable = actionResponse?.json?.variable
            };
        }

        /// <summary>
        /// Takes the end time from the first OmnichannelJson action of the first response that has
        /// countDownEndTime, matching the action type without regard to case. It returns an empty
        /// string when none is found, and publishes the end time only when one is found.
        /// </summary>
        public string FilterCountdownTimerContent(MonetateDecisionResponse response)
        {
            var actionResponse = response?.responses?.FirstOrDefault()?.actions?.Where(a => a.actionType.Equals(MonetateBannerTypes.OmnichannelJson, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(a?.json.countDownEndTime)).FirstOrDefault();
            
            var endTime = actionResponse == null ? "" : actionResponse.json.countDownEndTime;

            if(!string.IsNullOrEmpty(endTime))
            {
                _messageHubPublisherService.PublishMessage(new CountdownTimerEndTimeMessage(){CountdownEndTime = endTime});
            }
            
            return endTime;
        }
        /// <summary>
        /// Returns an empty list, not null, when no engine URL is set. It asks only for
        /// recommendations, with a page-view event plus optional product-detail and cart events.
        /// </summary>
        public virtual async Task<List<MonetateProductFeed>> GetIntelRecs(MonetatePageType pageType, string productCode = null)
        {
            if (string.IsNullOrEmpty(_clientSession.AppConfig.DecisionEngineUrl))
            {
                return new List<MonetateProductFeed>();
            }

            MonetateRequest monetateRequest = new MonetateRequest();
            await AssignMonetateID(monetateRequest);

            var events = new List<MonetateEvent>
            {
                DecisionEvent(new[] { MonetateDecisionType.Recommendation }),
                PageViewedEvent(pageType)
            };

            // We only inject "ProductDetailsEvent" if we're on the bag or pdp page.
            // Having it on other pages causes the recommendations to be skewed.
            if (pageType == MonetatePageType.Bag || pageType == MonetatePageType.PDP)
            {
                if(productCode != null)
                {
                    events.Add(ProductDetailsEvent(productCode));
                }
            }

            var cartEvent = CreateCartLinesEvent();
            // The negation combined with == true means the cart event is added only when cartEvent
            // is non-null and IsNullOrEmpty reports false.
            if (!cartEvent?.cartLines.IsNullOrEmpty() == true)
            {
                events.Add(cartEvent);
            }

            monetateRequest.events = events.ToArray();

            var monetateIntelRecs = await apiRequestHandler.PostAsync<MonetateDecisionResponse, MonetateRequest>(
                _clientSession.AppConfig.DecisionEngineUrl,
                monetateRequest,
                filter => filter["data"])
                .ContinueWith(res => res?.Result?.responses?.FirstOrDefault()?.actions?.Where(a => a.actionType == MonetateBannerTypes.OmnichannelRecommendation)?.FirstOrDefault()?.Items ?? new List<MonetateProductFeed>());
            
            return monetateIntelRecs;
        }

        // Track when a user views any of the next pages. Tracked by Monetate
        // to trigger any banners if set up in the Monetate Admin Dash
        public async Task TrackPageView(MonetatePageType pageType)
        {
            if (string.IsNullOrEmpty(_clientSession.AppConfig.DecisionEngineUrl)) 
            {
                return; 
            }
            // This gate uses the session's FeatureIncluded check, while FilterPageContent uses the
            // feature service. The two checks can differ for the same flag.
            if(_clientSession.FeatureIncluded(Features.MonetateBanners))
            {
                var monetateRequest = new MonetateRequest();
                await AssignMonetateID(monetateRequest);
                
                var events = new MonetateEvent[]
                {
                    PageViewedEvent(pageType)
                };

                monetateRequest.events = events;

                // The response is not used; the post only records the page view.
                await apiRequestHandler.PostAsync<MonetateDecisionResponse, MonetateRequest>(
                    _clientSession.AppConfig.DecisionEngineUrl,
                    monetateRequest, 
                    filter => filter["data"]);

            }
        }
        
        // Track when a user moves into the Bag page
        // Used by Monetate to trigger any banners 
        // or ribbons if set up in the Monetate Admin Dash
        public async Task TrackShoppingBag()
        {
            if (string.IsNullOrEmpty(_clientSession.AppConfig.DecisionEngineUrl)) 
            {
                return; 
            }
            
            if (_clientSession.FeatureIncluded(Features.MonetateBanners))
            {
                MonetateRequest monetateRequest = new MonetateRequest();
                await AssignMonetateID(monetateRequest);

                var cartEvent = CreateCartLinesEvent();
                // When the bag is empty, the request is still posted, but it has no cart event
                // assigned.
                if (cartEvent?.cartLines?.IsNullOrEmpty() == false)
                {
                    monetateRequest.events = new MonetateEvent[]
                    {
                        cartEvent
                    };
                }

                await apiRequestHandler.PostAsync<MonetateDecisionResponse, MonetateRequest>(
                    _clientSession.AppConfig.DecisionEngineUrl,
                    monetateRequest,
                    filter => filter["data"]);
            }
        }

        // Track when a user views any products. Tracked by 
        // Monetate to trigger any banners or ribbons if set 
        // up in the Monetate Admin Dash
        public async Task TrackProductsViewed(List<string> productCodes)
        {
            if (string.IsNullOrEmpty(_clientSession.AppConfig.DecisionEngineUrl))
            { 
                return; 
            }
            if (_clientSession.FeatureIncluded(Features.MonetateBanners))
            {
                // The request carries only the product-viewed event; no decision is asked for and
                // the response is discarded.
                var monetateRequest = new MonetateRequest();
                await AssignMonetateID(monetateRequest);
                
                var events = new MonetateEvent[]
                {
                    ProductViewedEvent(productCodes),
                };

                monetateRequest.events = events;

                await apiRequestHandler.PostAsync<MonetateDecisionResponse, MonetateRequest>(
                    _clientSession.AppConfig.DecisionEngineUrl,
                    monetateRequest,
                    filter => filter["data"]);
            }
        }
        
        // Track when a user completes an order. Tracked by 
        // Monetate to trigger any banners or ribbons if set 
        // up in the Monetate Admin Dash
        public async Task TrackOrderComplete(SessionBag bag, string transactionID, string currency)
        {
            // Unlike the other Track methods, this one is not gated by the banners feature flag.
            // It runs whenever an engine URL is set.
            if (string.IsNullOrEmpty(_clientSession.AppConfig.DecisionEngineUrl)) {
                return; 
            }

            MonetateRequest monetateRequest = new MonetateRequest();
            await AssignMonetateID(monetateRequest);

            List<MonetateEvent> events = new List<MonetateEvent>();
            events.Add(DecisionEvent(new [] { MonetateDecisionType.JSON }));

            // Here both sku and pid are dashed, and currency comes from the caller, whereas cart
            // lines use a raw sku and a fixed "GBP". bag and bag.Items must be non-null.
            var purchaseLines = bag.Items.Select(bi => new MonetatePurchaseLine
            {
                sku = _itemCodeFormatProvider.AddDashesInItemCode(bi.ItemNumber),
                pid = _itemCodeFormatProvider.AddDashesInItemCode(bi.ItemNumber),
                quantity = bi.Quantity,
                currency = currency,
                value = bi.Price
            }).ToArray();

            var purchaseEvent = new MonetatePurchaseEvent
            {
                purchaseId = transactionID,
                purchaseLines = purchaseLines
            };
            
            events.Add(purchaseEvent);
            monetateRequest.events = events.ToArray();

            await apiRequestHandler.PostAsync<MonetateDecisionResponse, MonetateRequest>(
                _clientSession.AppConfig.DecisionEngineUrl,
                monetateRequest,
                filter => filter["data"]);
        }

        /// <summary>
        /// Pairs each recommendation action that has items with the first JSON action whose titles
        /// include the same component. For example, recs for components r1 and r2 with titles only
        /// for r1 give one list, titled r1. Recs without a matching title are dropped. If nothing
        /// pairs, the items of the first recommendation action become a single fallback list.
        /// </summary>
        private List<MonetateRecommendationList> FilterRecommendationLists(MonetateDecisionResponse response)
        {
            var allRecommendationActions = response?.responses?.FirstOrDefault()?.actions?.Where(a => a.actionType == MonetateBannerTypes.OmnichannelRecommendation && a.Items.Count > 0);
            var allJSONActions = response?.responses?.FirstOrDefault()?.actions?.Where(a => a.actionType == MonetateBannerTypes.OmnichannelJson && a.json?.titles is not null);
            var decisionLists = new List<MonetateRecommendationList>();
            
            // Both sets are lazy queries over the first response and are re-evaluated on each
            // Count and ToList.
            if (allRecommendationActions is not null && allRecommendationActions.Count() > 0 &&
                allJSONActions is not null && allJSONActions.Count() > 0)
            {
                foreach (var recommendationAction in allRecommendationActions.ToList())
                {
                    foreach (var item in recommendationAction.Items) 
                    {
                        // This changes the response's own item objects in place. The copies made
                        // below share the same item instances.
                        item.ProductImage = _valueProvider.SearchAltBaseImageUrl + item.ItemNumber + ".jpg";
                    }
                    
                    if (_featureService.IsFeatureActive("imagemanager"))
                    {
                        // The resize width is 288 when the LTE check passes and 144 otherwise.
                        var size = _connectivityHelper.CheckLTEStatus() ? 288 : 144;

                        foreach (var item in recommendationAction.Items) 
                        {
                            item.ProductImage = _akamaiImageryHelper.Resize(item.ProductImage, size);
                        }
                    }

                    // The title is matched by component name, so a JSON action can title several
                    // recommendation lists.
                    var matchingJSONAction = allJSONActions.Where(a => a.json.titles.Any(b => b.component == recommendationAction.component)).FirstOrDefault();
                    if (matchingJSONAction is not null)
                    {
                        decisionLists.Add(new MonetateRecommendationList
                        {
                            Items = new List<MonetateProductFeed>(recommendationAction.Items),
                            Title = matchingJSONAction.json.titles.FirstOrDefault(b => b.component == recommendationAction.component)
                        });
                    }
                }
            }

            // if haven't received any decision from recommendations with ribbon turned on then fallback to monetate ribbons and append items to existing reccomendation list
            if (!decisionLists.Any())
            {
                //Created to ensure that we display monetate ribbons as ribbons only if we are unable to get the recs with the existing title if anything changes then this will be deleted
                var ribbonItems = allRecommendationActions?.Where(x => x.Items.Count > 0).Select(x => x.Items).FirstOrDefault();
               
                // The fallback list's ProductImage values were rewritten only if the pairing loop
                // above ran, which needs JSON title actions to exist.
                if (ribbonItems != null)
                {
                    decisionLists.Add(new MonetateRecommendationList
                    {
                        Items = new List<MonetateProductFeed>(allRecommendationActions.FirstOrDefault().Items),
                        Title = new MonetateTitle{
                            text =  _translationProvider.Translate("You May Also Like"),
                            component = "legacy_recs"
                        }
                    });
                }
            }
            return decisionLists;
        }

        /// <summary>
        /// Returns true as soon as any one of the ribbon, countdown or banner flags is active.
        /// GetDecisionResponse uses it to skip the request entirely.
        /// </summary>
        private bool IsAnyMonetateFeatureActive()
        {
            if (_featureService.IsFeatureActive(Features.IntelRecsRibbons))
            {
                return true;
            }
            
            if (_featureService.IsFeatureActive(Features.CountDownTimers))
            {
                return true;
            }
            
            if (_featureService.IsFeatureActive(Features.MonetateBanners))
            {
                return true;
            }
            
            return false;
        }

        //These methods deviate from the above pattern as they use a seperate api (/getcdt) rather than the monetate service. 
        private async Task<bool?> GetCountdownTimerInformation()
        {
            // Calls the region information endpoint under CountdownTimerBaseUrl. A null or
            // unsuccessful response gives null, which leaves the region flag unknown so it is
            // retried.
            var httpResponse = await apiRequestHandler.SendRequestAsync(HttpMethod.Get, CountdownTimerBaseUrl + "/getcdtinformation");

            if (httpResponse?.IsSuccessStatusCode == true)
            {
                try
                {
                    var resultString = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var jObject= JObject.Parse(resultString ?? string.Empty);

                    // If Data or IsRunning is missing, the ToString call on null throws. A value
                    // that isn't True or False also throws in bool.Parse. Both cases are caught,
                    // logged and give null.
                    return bool.Parse(jObject["Data"]?["IsRunning"].ToString());
                }
                catch (Exception e)
                {
                    _loggingProvider.TrackError(GetType().Name, e.Message, e, $"Failed to obtain IsRunning from {CountdownTimerBaseUrl + "/getcdtinformation"}");
                }
            }

            return null;
        }
        
        /// <summary>
        /// Queries the region endpoint only while the flag is null. Once it has a definite answer,
        /// a false flag returns null without a network call. A true flag fetches the timer for
        /// productCode without authentication.
        /// </summary>
        public async Task<CountDownTimerResponse> GetCountDownTimerDataAsync(string productCode)
        {
            // null is inconclusive, so retry until we get bool
            if (_isCountDownTimerEnabledForRegion is null)
            {
                _isCountDownTimerEnabledForRegion = await GetCountdownTimerInformation();
            }
            
            if (_isCountDownTimerEnabledForRegion is not true)
            {
                return null;
            }

            var countDownTimerResponse = await apiRequestHandler.GetAsync<CountDownTimerResponse>(CountdownTimerBaseUrl + "/getcdt/" + productCode, includeAuthentication:false);

            return countDownTimerResponse;
        }
        

        public async Task<CollectInStoreResponse> GetCollectInStoreTodayResponse(string productOptionCode, string postcode)
        {
            // Prefers the English help URL with "help/" removed, then the native-language URL as
            // it stands, then the app config's help URL, then empty.
            var countryHelpUrl = string.IsNullOrEmpty(_clientSession?.Country?.HelpUrlEnglishLanguage) ? string.IsNullOrEmpty(_clientSession?.Country?.HelpUrlNativeLanguage) ?
                _clientSession?.AppConfig?.HelpUrl ?? string.Empty : _clientSession?.Country?.HelpUrlNativeLanguage : _clientSession?.Country?.HelpUrlEnglishLanguage?.Replace("help/", "");
            // For example, a native-language URL "shop/help/faqs/" becomes "shop/help/", and an
            // English one "shop/help/faqs/" loses "help/" above to become "shop/faqs/" and then
            // "shop/". The enquiry path is appended directly, so the base URL must end with a
            // slash.
            countryHelpUrl = countryHelpUrl.Replace("/faqs", "");
            // The millisecond timestamp in the "_" parameter gives each request URL a different
            // query string.
            var timeStamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
            return await apiRequestHandler.GetAsync<CollectInStoreResponse>($"{countryHelpUrl}collectInStoreEnquiry?location={postcode}&itemOption={productOptionCode}&_={timeStamp}");
        }
        
        public void ExecuteBannerAction(MonetateBannerAction action, string variable)
        {
            // The variable is first passed to the web action service with the supported types.
            // Only when the returned type is neither ExternalWeb nor Browser does the action fall
            // back to publishing a message.
            var bannerType = _webActionService.HandleUrl(variable, _supportedUrlTypes);
            if(!_supportedUrlTypes.Contains(bannerType))
            {
                NavigateBasedOnBannerAction(action, variable);
            }
        }
    }
}
