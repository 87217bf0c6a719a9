/*
 * A menu view model holds one department's list of collection categories and turns a tap on a list
 * index into a navigation message published on the messenger hub. SetProperties must run first;
 * until then every accessor returns zero, an empty string, an empty list or null.
 * ProceedToSearchResults reads the collection's URLs through the index accessors and tests a chain
 * of conditions to pick a message type and search type. The flowers branch shares the
 * _flowersLinkSelected flag with an asynchronous continuation, and the sale branch hands off to
 * ProceedToSaleAndClearance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using TelmeZo.Messages;
using TinyMessenger;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.CmsUrl;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.NavigationUrlParser;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;

namespace TelmeZo.ViewModels.NewMenuLayout
{
    public class CollectionViewModel : BaseViewModel
    {
        private readonly IAnalyticsService _analyticsService;
        private readonly IClientSession _clientSession;
        private readonly ITinyMessengerHub _messengerHub;
        private readonly INavigationUrlParserService _navigationUrlParserService;
        private readonly ICmsUrlProvider _cmsUrlProvider;
        private readonly IFeatureService _featureService;
        private readonly ILoggingProvider _loggingProvider;
        private readonly IAppValueProvider _valueProvider;
        /// <summary>
        /// Stays null until SetProperties runs, which is why every accessor below uses
        /// null-conditional access.
        /// </summary>
        private List<Category> _collections;
        /// <summary>
        /// Set while a flowers redirect is being resolved so repeated taps don't start another
        /// request; the continuation clears it.
        /// </summary>
        private bool _flowersLinkSelected;

        public string CategoryTitle { get; private set; }

        public string DepartmentTitle { get; private set; }

        public Department Department { get; private set; }

        public CollectionViewModel(IClientSession clientSession,
            ITinyMessengerHub messengerHub,
            INavigationUrlParserService navigationUrlParserService,
            ICmsUrlProvider cmsUrlProvider,
            IAnalyticsService analyticsService,
            IFeatureService featureService,
            ILoggingProvider loggingProvider,
            IAppValueProvider valueProvider)
        {
            _clientSession = clientSession;
            _messengerHub = messengerHub;
            _navigationUrlParserService = navigationUrlParserService;
            _cmsUrlProvider = cmsUrlProvider;
            _analyticsService = analyticsService;
            _featureService = featureService;
            _loggingProvider = loggingProvider;
            _valueProvider = valueProvider;
        }

        /// <summary>
        /// When the CMSStorefronts feature is off, storefront entries are removed from the list
        /// passed in, so the caller's own list is changed as well. The list is kept by reference,
        /// not copied.
        /// </summary>
        public void SetProperties(List<Category> collections, Department department, string category, string departmentTitle = null)
        {
            if (!_featureService.IsFeatureActive("CMSStorefronts", null))
            {
                collections.RemoveAll(x => _navigationUrlParserService.GetNavigationUrlType(x.Url, false) == NavigationUrlType.CMSStorefront);
            }

            _collections = collections;
            Department = department;
            CategoryTitle = category;
            DepartmentTitle = departmentTitle;
        }

        public int CollectionCount => _collections?.Count ?? 0;

        public List<Category> GetCollections() => _collections ?? new List<Category>();

        /// <summary>
        /// An index out of range gives null from ElementAtOrDefault, so the title falls through to
        /// an empty string; otherwise DisplayName is preferred over Name.
        /// </summary>
        public string CollectionTitle(int index) => _collections?.ElementAtOrDefault(index)?.DisplayName ?? _collections?.ElementAtOrDefault(index)?.Name ?? string.Empty;

        /// <summary>
        /// Both "a-z" and "brands" must appear once spaces are removed and the text is lowercased:
        /// "A - Z Brands" becomes "a-zbrands" and matches, while "Brands" alone does not.
        /// </summary>
        public bool IsAtoZCategory(int indexPath) => new List<string> { "a-z", "brands" }.All(s => CollectionTitle(indexPath).Replace(" ", "").ToLower().Contains(s));

        public string CollectionApiUrl(int index) => _collections?.ElementAtOrDefault(index)?.ApiUrl ?? string.Empty;

        public string CollectionUrl(int index) => _collections?.ElementAtOrDefault(index)?.Url ?? string.Empty;

        public string CollectionCanonicalUrl(int index) => _collections?.ElementAtOrDefault(index)?.CanonicalUrl ?? string.Empty;

        public Category GetCategoryFromIndex(int index) => _collections?.ElementAtOrDefault(index);

        /// <summary>
        /// The branches are tested in order and the first match wins, so an A-Z title is routed as
        /// a plain category even if its URL type is ExternalWeb. The timer starts before routing,
        /// and published messages are not awaited.
        /// </summary>
        public void ProceedToSearchResults(int collectionIndex)
        {
            _loggingProvider.StartTimerAction("Timer.Plp.MegaNavToPlp.FullyLoaded");
            var navigationUrlType = _navigationUrlParserService.GetNavigationUrlType(CollectionUrl(collectionIndex), false);

            // With the feature off, a storefront URL skips this branch and reaches the StoreFront
            // search-type branch further down, unless the A-Z check matches first.
            if (navigationUrlType == NavigationUrlType.CMSStorefront && _featureService.IsFeatureActive("CMSStorefronts", null))
            {
                NavigateToCMSStorefront(CollectionUrl(collectionIndex));
            }
            else if (IsAtoZCategory(collectionIndex))
            {
                _messengerHub.PublishAsync(new CategorySelectedMessage(CollectionApiUrl(collectionIndex), null, Department, SearchType.Category, null));
            }
            else if (navigationUrlType == NavigationUrlType.Unknown)
            {
                _messengerHub.PublishAsync(new CategorySelectedMessage(CollectionApiUrl(collectionIndex), null, Department, SearchType.Category, null));
            }
            else if (navigationUrlType == NavigationUrlType.ExternalWeb)
            {
                // The "#browser" marker is stripped so only the bare address is launched.
                var url = CollectionUrl(collectionIndex).Replace("#browser", string.Empty);
                _messengerHub.PublishAsync(new LaunchExternalUrlMessage(this, url, null, null));
            }
            else if (navigationUrlType == NavigationUrlType.CMSStorefront)
            {
                _messengerHub.PublishAsync(new CategorySelectedMessage(CollectionApiUrl(collectionIndex), null, Department, SearchType.StoreFront, null));
            }
            else if (Department.IsSaleClearanceDepartment(_valueProvider.NextUkSaleUrlIdentifiers) && _clientSession.Country.CountryCode.Equals("GB", StringComparison.OrdinalIgnoreCase))
            {
                ProceedToSaleAndClearance(collectionIndex);
            }
            else if (CollectionCanonicalUrl(collectionIndex).Contains("/f/") || CollectionCanonicalUrl(collectionIndex).Contains("/filters/") || CollectionUrl(collectionIndex).Contains("__"))
            {
                var url = CollectionCanonicalUrl(collectionIndex);
                // The CMS-mapped URL is used as both the API and the display URL; if mapping
                // yields null or empty, the collection's API URL takes its place.
                var replaceUrl = _cmsUrlProvider.GetCMSCategoryUrl(url, SearchType.Category, true);
                replaceUrl = string.IsNullOrEmpty(replaceUrl) ? CollectionApiUrl(collectionIndex) : replaceUrl;
                
                // A URL containing "sofa-collection" is sent with the SBC search type; all others
                // are sent as Category.
                var searchType = replaceUrl.Contains("sofa-collection") ? SearchType.SBC : SearchType.Category;

                _messengerHub.PublishAsync(new CategorySelectedMessage(replaceUrl, replaceUrl, Department, searchType, CollectionCanonicalUrl(collectionIndex)));
            }
            else
            {
                var apiUrl = CollectionApiUrl(collectionIndex);
                
                if (navigationUrlType == NavigationUrlType.FlowersExternalLink)
                {
                    // A tap that arrives while a resolution is still pending is ignored.
                    if (_flowersLinkSelected == false)
                    {
                        _flowersLinkSelected = true;
                        // The continuation runs after the request completes; when the response was
                        // not OK, the published URL is an empty string.
                        ResolveFlowersExternalLinkAsync(CollectionUrl(collectionIndex)).ContinueWith(res =>
                        {
                            _flowersLinkSelected = false;
                            _messengerHub.PublishAsync(new CategorySelectedMessage(res.Result, null, Department, SearchType.Category, null));
                        });
                    }
                }
                else if (apiUrl.Contains("sofa-collection"))
                {
                    _messengerHub.PublishAsync(new CategorySelectedMessage(apiUrl, CollectionUrl(collectionIndex), Department, SearchType.SBC, CollectionCanonicalUrl(collectionIndex)));
                }
                else
                {
                    _messengerHub.PublishAsync(new CategorySelectedMessage(apiUrl, CollectionUrl(collectionIndex), Department, SearchType.Category, CollectionCanonicalUrl(collectionIndex)));
                }
            }
        }

        /// <summary>
        /// A GET is sent to the external link, and the request URI held on the response is read
        /// back as the target; this is the redirected address when the handler follows redirects.
        /// </summary>
        private async Task<string> ResolveFlowersExternalLinkAsync(string externalLinkUrl)
        {
            // Get Redirect URL from External link.
            var client = new HttpClient();
            var response = await client.GetAsync(externalLinkUrl);
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                var flowerFilterUrl = response.RequestMessage.RequestUri?.ToString();
                if (!_featureService.IsFeatureActive("EpmPlp", null))
                {
                    // Without EpmPlp, "/category" becomes "_category" and the query is dropped, so
                    // "…/shop/category/roses?x=1" becomes "…/shop_category/roses" before CMS
                    // mapping.
                    flowerFilterUrl = flowerFilterUrl?.Replace("/category", "_category");
                    if (!string.IsNullOrEmpty(flowerFilterUrl) && flowerFilterUrl.Contains('?'))
                    {
                        flowerFilterUrl = flowerFilterUrl.Split("?")[0];
                    }
                }
                return _cmsUrlProvider.GetCMSCategoryUrl(flowerFilterUrl, SearchType.Category, false);
            }
            // Any status other than 200 gives an empty string, which the caller still publishes.
            return string.Empty;
        }

        /// <summary>
        /// Returns without publishing unless the department is a sale or clearance department and
        /// the session country is GB.
        /// </summary>
        private void ProceedToSaleAndClearance(int index)
        {
            if (Department?.IsSaleClearanceDepartment(_valueProvider.NextUkSaleUrlIdentifiers) == true)
            {
                if (_clientSession?.Country?.CountryCode?.ToUpper() == "GB")
                {
                    // A wildcard-keyword API URL is sent directly; a department named "sale" in
                    // any case gives SaleKeyword, and any other name gives ClearanceKeyword.
                    if (CollectionApiUrl(index).Contains("keyword=*"))
                    {
                        _messengerHub.PublishAsync(new CategorySelectedMessage(CollectionApiUrl(index), null, Department, Department.Name.Equals("sale", StringComparison.OrdinalIgnoreCase) ? SearchType.SaleKeyword : SearchType.ClearanceKeyword, null));
                    }
                    else
                    {
                        // Each Header category whose first child's API URL contains "keyword=*"
                        // becomes a new entry with the parent's name as its title and the child's
                        // API URL and URL. A header "Women" with first child
                        // "…keyword=*&dept=women" yields an entry titled "Women" pointing at that
                        // child.
                        var categories = Department?.Categories?.Where(c => c.NavType == "Header" &&
                                                                        (c.Categories?.FirstOrDefault()?.ApiUrl.Contains("keyword=*") ?? false))
                                                   ?.Select(c =>
                                                            new Category
                                                            {
                                                                Name = c.Name,
                                                                DisplayName = c.Name,
                                                                ApiUrl = c.Categories?.FirstOrDefault()?.ApiUrl,
                                                                Url = c.Categories?.FirstOrDefault()?.Url
                                                            })
                                                   ?.ToList();

                        // The whole list goes out in one storefront message instead of a single
                        // category selection.
                        _messengerHub.PublishAsync(new SaleClearanceStoreFrontMessage(string.Equals(Department.Name, "sale", StringComparison.OrdinalIgnoreCase) ? SearchType.SaleCategory : SearchType.ClearanceCategory, categories));
                    }
                }
            }
        }

        /// <summary>
        /// If no storefront id can be resolved from the URL, nothing is sent, neither the analytics
        /// event nor the message.
        /// </summary>
        private void NavigateToCMSStorefront(string url)
        {
            var storefrontId = _cmsUrlProvider.GetCMSStorefront(url);
            if (!string.IsNullOrWhiteSpace(storefrontId))
            {
                var message = new CMSStorefrontSelectedMessage
                {
                    PageId = storefrontId
                };

                // The analytics event is sent before the navigation message is published.
                _analyticsService.SendEventToFirebase("menu",
                                                  "subcategory storefront",
                                                  storefrontId);

                _messengerHub.PublishAsync(message);
            }
        }
    }
}
