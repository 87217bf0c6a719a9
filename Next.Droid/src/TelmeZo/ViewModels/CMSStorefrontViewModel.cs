/*
 * Loads CMS storefront markup for a page id, exposes it with its title and error state for
 * binding, and routes links tapped in the rendered page to a listener or to messenger-hub
 * messages. SetupStorefront fetches content through the CMS service unless the page is a direct
 * navigation link or a premium brand page, which gets the marker value "HostedPLP" in Html instead
 * of markup. CMSLinkSelected decodes and classifies a URL and dispatches it, mostly to
 * StorefrontListener, which must be assigned before links arrive. Add-to-bag requests come either
 * from link URLs, which publish a message and then watch the session's bag to raise a confirmation
 * pop-up, or from a JSON script callback that looks the product up in the catalogue first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Akavache;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using TelmeZo.Infrastructure;
using TelmeZo.Services.Interfaces;
using TelmeZo.ViewModels.Interfaces;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.Configuration;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.Analytics;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Cms;
using AlmeTix.Shared.Services.CmsUrl;
using AlmeTix.Shared.Services.NavigationUrlParser;
using AlmeTix.Shared.Services.Order;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using xColor = Xamarin.Forms.Color;

namespace TelmeZo.ViewModels
{
    /// <summary>
    /// View model behind a CMS storefront page; the page id last passed to SetupStorefront, kept in
    /// CurrentPageId, decides both whether a reload happens and which hosted site URL is built.
    /// </summary>
    public class CMSStorefrontViewModel : BaseViewModel
    {
        // Error message
        public const string ErrorTitleText = "Sorry, something went wrong.";
        public const string ErrorMessageText = "This is likely an issue at our end, but it could be that you’re not connected to the internet. Please check your internet connection and then try again.";
        public const string ErrorBackText = "BACK";
        public const string CancelText = "Cancel";
        public const string EmailTitleText = "Email";
        public const string CallTitleText = "Call";

        public const string EmailKey = "mailto:";
        public const string TelephoneKey = "tel:";
        public const string BrowserKey = "#browser";
        public const string AppPrefix = "app";

        /// <summary>
        /// Value that the callback payload's id must equal for AddToBagJavascriptCallback to act on
        /// it.
        /// </summary>
        private const string AddToBagCallbackId = "addToBag";

        /// <summary>
        /// Fallback URL that GetHostedSiteUrl returns when the app config lists no premium brands.
        /// </summary>
        private const string HostedSiteUrl = "https://hosted-brand-vision.example";

        /// <summary>
        /// Holds either the loaded CMS markup or the marker "HostedPLP" for a premium brand page;
        /// GetBackgroundColourFromHTML reads this field directly.
        /// </summary>
        private string _html = string.Empty;
        public string Html
        {
            get => _html;
            private set => RaiseAndUpdate(ref _html, value);
        }

        private string _title = string.Empty;
        public string Title
        {
            get => _title;
            private set => RaiseAndUpdate(ref _title, value);
        }

        /// <summary>
        /// Set true when a non-direct load ends with blank content, whether the fetch threw, the
        /// feature was off for a non-help page, or the body was blank; this class never sets it
        /// back to false.
        /// </summary>
        private bool _hasErrored;
        public bool HasErrored
        {
            get => _hasErrored;
            private set => RaiseAndUpdate(ref _hasErrored, value);
        }

        /// <summary>
        /// Services are resolved from the default container when the instance is constructed, so
        /// the container must already be configured by then.
        /// </summary>
        private readonly INavigationUrlParserService _navigationUrlParserService = Ioc.Default.GetRequiredService<INavigationUrlParserService>();
        private readonly ICmsUrlProvider _cmsUrlProvider = Ioc.Default.GetRequiredService<ICmsUrlProvider>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly ICmsService _cmsService = Ioc.Default.GetRequiredService<ICmsService>();

        /// <summary>
        /// Storefront page id of the matched premium brand, set by SetupStorefront and used by
        /// CMSLinkSelected to spot links back to that brand's page; it stays null until a
        /// non-direct load reaches the lookup.
        /// </summary>
        private string _premiumBrandPageId;
        /// <summary>
        /// Item and option of the last add-to-bag link, kept in fields so the bag-change handler
        /// can pass them to the confirmation pop-up later.
        /// </summary>
        private string _itemNumber;
        private string _optionNumber;
        /// <summary>
        /// Receives most routed links; CMSLinkSelected calls it without a null check, so it must be
        /// set before links are handled.
        /// </summary>
        public ICMSStorefrontViewModelListener StorefrontListener { get; set; }

        public string CurrentPageId { get; set; }

        public bool IsDirectNavigationLink { get; set; }

        /// <summary>
        /// Loads only when pageId differs, ignoring case, from CurrentPageId, so repeated calls for
        /// the same page do nothing. Direct navigation links skip the fetch and show the supplied
        /// title with empty markup and no error. Otherwise a premium brand match short-circuits
        /// with the marker, and other pages are fetched only when the CMSStorefronts feature is
        /// included or the page is a help page.
        /// </summary>
        public async Task SetupStorefront(string pageId, bool isHelpPage, bool isDirectNavigationLink = false, string directNavLinkTitle = "")
        {
            if (pageId.Equals(CurrentPageId, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // CurrentPageId is recorded before the empty check, so a later call with the same
            // empty id returns at the equality test instead.
            IsDirectNavigationLink = isDirectNavigationLink;
            CurrentPageId = pageId;

            if (string.IsNullOrEmpty(pageId))
            {
                return;
            }

            IsBusy = true;

            string result = string.Empty;

            if (!IsDirectNavigationLink)
            {
                try
                {
                    // Takes the first premium brand whose StorefrontPageId occurs inside pageId,
                    // ignoring case, and falls back to a fixed default id when the config, its
                    // list or a match is missing; for example brand id "brand-x" matches page id
                    // "brand-x?sort=new".
                    _premiumBrandPageId = _clientSession.AppConfig?.PremiumBrands?.FirstOrDefault(x => pageId.Contains(x.StorefrontPageId, StringComparison.OrdinalIgnoreCase))?.StorefrontPageId ?? "brand-chanel"; // Set default as brand-chanel

                    //Check if page is premium brand storefront page
                    if (pageId.Contains(_premiumBrandPageId, StringComparison.OrdinalIgnoreCase))
                    {
                        // Html gets the marker instead of markup; IsBusy is cleared here because
                        // this path returns early and also skips the page-loaded analytics.
                        RunOnUIThread(() =>
                        {
                            Html = "HostedPLP";
                        });
                        IsBusy = false;
                        return;
                    }

                    if (_clientSession.FeatureIncluded("CMSStorefronts") || isHelpPage)
                    {
                        // The id is flattened by CleanCMSPageId first, for example
                        // "/help/delivery" becomes "help--delivery"; any exception from the fetch
                        // or the read leaves result empty, which the next step reports as an
                        // error.
                        HttpContent content = (await _cmsService.GetCmsHtmlContentAsync(CleanCMSPageId(pageId))).Content;
                        result = await content.ReadAsStringAsync();
                    }
                }
                catch (Exception)
                {
                }
            }

            // Three outcomes: blank content on a normal load raises HasErrored and an error
            // analytics event; a direct link always shows its given title whatever the content;
            // anything else shows the markup with its parsed title.
            if (string.IsNullOrWhiteSpace(result) && !IsDirectNavigationLink)
            {
                RunOnUIThread(() =>
                {
                    HasErrored = true;
                    _messengerHub.PublishAsync(new AnalyticsMessage("Storefront_Error"));
                });
            }
            else if (IsDirectNavigationLink)
            {
                // Set on the calling thread, whereas the other two branches marshal through
                // RunOnUIThread.
                Title = directNavLinkTitle;
                Html = result;
                _messengerHub.PublishAsync(new AnalyticsMessage($"Storefront_{Title}"));
            }
            else
            {
                RunOnUIThread(() =>
                {
                    Html = result;
                    // Title is read from the <title> tag of the loaded markup, for example
                    // "<title> Sale &amp; Offers </title>" gives "Sale & Offers".
                    Title = GetTitleFromHTML(Html);
                    _messengerHub.PublishAsync(new AnalyticsMessage($"Storefront_{Title}"));
                });
            }

            // Reached on every path except the early returns, including the error path.
            PageLoadedAnalytics(pageId);

            IsBusy = false;
        }

        /// <summary>
        /// Links containing "/" followed by the premium brand page id go straight to the storefront
        /// handler without decoding. All others are decoded by the CMS URL provider, classified,
        /// and sent to the matching handler, with category, keyword, sale, clearance and storefront
        /// links first rewritten into CMS URLs. Unrecognised types are ignored.
        /// </summary>
        public void CMSLinkSelected(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return;
            }

            if (url.Contains($"/{_premiumBrandPageId}", StringComparison.OrdinalIgnoreCase))
            {
                StorefrontListener.HandleStorefrontLink(url);
                return;
            }

            url = _cmsUrlProvider.DecodeDragAndDropLink(url);
            var navigationUrlType = _navigationUrlParserService.GetNavigationUrlType(url);
            switch (navigationUrlType)
            {
                case NavigationUrlType.ProductListPageCategory:
                    var categoryCmsUrl = _cmsUrlProvider.GetCMSCategoryUrl(url, SearchType.Category);
                    StorefrontListener.HandleCategoryLink(categoryCmsUrl);
                    break;
                case NavigationUrlType.BrandsAZ:
                    StorefrontListener.HandleBrandsAZLink(url);
                    break;
                case NavigationUrlType.CMSStorefront:
                    var cmsStorefrontUrl = _cmsUrlProvider.GetCMSStorefront(url);
                    StorefrontListener.HandleStorefrontLink(cmsStorefrontUrl);
                    _analyticsService.SendEventToFirebase("webview", "storefront", cmsStorefrontUrl);
                    break;
                case NavigationUrlType.Email:
                    StorefrontListener.HandleEmail(url);
                    break;
                case NavigationUrlType.ExternalWeb:
                    StorefrontListener.HandleExternalWeb(url);
                    break;
                case NavigationUrlType.HomePage:
                    StorefrontListener.HandleHomepage(url);
                    break;
                case NavigationUrlType.MyAccount:
                    StorefrontListener.HandleMyAccount(url);
                    break;
                case NavigationUrlType.PDF:
                    StorefrontListener.HandlePdf(url);
                    break;
                case NavigationUrlType.ProductDetailsPage:
                    StorefrontListener.HandleProductDetailsPageLink(url);
                    break;
                case NavigationUrlType.Evouchers:
                    StorefrontListener.HandleEvouchersProductDetailsPageLink(url);
                    break;
                case NavigationUrlType.ProductListPageKeyword:
                    var cmsKeywordSearchUri = _cmsUrlProvider.GetCMSCategoryUrl(url, SearchType.Keyword);
                    StorefrontListener.HandleKeywordSearch(cmsKeywordSearchUri);
                    break;
                case NavigationUrlType.Telephone:
                    StorefrontListener.HandleTelephone(url);
                    break;
                // Sale and clearance lists, by category or keyword, open through the sale and
                // clearance link handler with the list's search type.
                case NavigationUrlType.ProductListPageSaleCategory:
                case NavigationUrlType.ProductListPageSaleKeyword:
                    // Both the sale category and sale keyword cases build the URL with
                    // SearchType.SaleCategory; the clearance pair below likewise uses
                    // ClearanceCategory.
                    StorefrontListener.HandleSaleClearanceLink(_cmsUrlProvider.GetCMSCategoryUrl(url, SearchType.SaleCategory));
                    break;
                case NavigationUrlType.ProductListPageClearanceCategory:
                case NavigationUrlType.ProductListPageClearanceKeyword:
                    StorefrontListener.HandleSaleClearanceLink(_cmsUrlProvider.GetCMSCategoryUrl(url, SearchType.ClearanceCategory));
                    break;
                case NavigationUrlType.Help:
                    StorefrontListener.HandleHelpLink(url);
                    break;
                // Bag, checkout, sofa and add-to-bag links are handled within this class through
                // the messenger hub rather than by the listener.
                case NavigationUrlType.ShoppingBag:
                    ViewBag();
                    break;
                case NavigationUrlType.Checkout:
                    Checkout();
                    break;
                case NavigationUrlType.SofasChairs:
                    CmsStorefrontSofasProductDetailsPageLink(url);
                    break;
                case NavigationUrlType.GiftCards:
                    StorefrontListener.HandleGiftCardsProductDetailsPageLink(url);
                    break;
                case NavigationUrlType.AddToBag:
                    HandleAddToBag(url);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// When either the item or the option number read from the URL is empty, nothing is
        /// published and no handler is attached; otherwise one unit is added in the product details
        /// page context.
        /// </summary>
        private void HandleAddToBag(string url)
        {
            (_itemNumber, _optionNumber) = StringHelper.GetItemDetailsFromUrl(url);

            if (!string.IsNullOrEmpty(_itemNumber) && !string.IsNullOrEmpty(_optionNumber))
            {
                //Check if add to bag url
                _messengerHub.PublishAsync(new AddToBagMessage(_itemNumber, _optionNumber, false, 1, null, null, SourceContextType.ProductDetailsPage));

                // The handler is attached once, only when an add-to-bag message was sent. It
                // detaches itself after it has fired once with no bag update in progress, or when
                // the view closes (StopAwaitingBagUpdate).
                _clientSession.CurrentSession.PropertyChanged -= CurrentSession_PropertyChanged;
                // Removing before adding keeps a single subscription even when several add links
                // are tapped before the bag settles.
                _clientSession.CurrentSession.PropertyChanged += CurrentSession_PropertyChanged;
            }
        }

        /// <summary>
        /// Calling this with no handler attached has no effect, since removing a delegate that was
        /// never added does nothing.
        /// </summary>
        public void StopAwaitingBagUpdate()
        {
            if (_clientSession.CurrentSession != null)
            {
                _clientSession.CurrentSession.PropertyChanged -= CurrentSession_PropertyChanged;
            }
        }

        /// <summary>
        /// Reacts only to changes of Bag or BagUpdateInProgress. While an update is still running
        /// the handler stays attached and waits for the next change; the first such change with no
        /// update in progress shows the pop-up for the stored item and option and then detaches.
        /// </summary>
        private void CurrentSession_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_clientSession.CurrentSession.Bag) ||
                e.PropertyName == nameof(_clientSession.CurrentSession.BagUpdateInProgress))
            {
                if (!_clientSession.CurrentSession.BagUpdateInProgress)
                {
                    StorefrontListener.LaunchConfirmationPopUp(_itemNumber, _optionNumber);
                    _clientSession.CurrentSession.PropertyChanged -= CurrentSession_PropertyChanged;
                }
            }
        }

        //Analytics
        private void PageLoadedAnalytics(string pageId)
        {
            // Sends an extra PLP event only for the exact, case-sensitive id "gift-cards".
            if (pageId == "gift-cards")
            {
                _messengerHub.PublishAsync(new AnalyticsMessage("PLP"));
            }
        }

        /// <summary>
        /// Returns the HTML-decoded text of the first title element, with the surrounding
        /// whitespace removed by the pattern. A missing title, or title text containing a line
        /// break (since '.' does not match newlines without Singleline), gives an empty string.
        /// </summary>
        private static string GetTitleFromHTML(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }

            Match match = Regex.Match(html, @"<title\b[^>]*\>\s*(.*?)\s*\<\/title\>", RegexOptions.IgnoreCase);
            string key = match.Groups[1].Value;
            var title = System.Web.HttpUtility.HtmlDecode(key);
            return title;
        }

        /// <summary>
        /// Finds the first tag on a single line that has class "cm_bootstrap_data" followed by a
        /// data-background-color attribute holding a 3- or 6-digit hex colour, and returns that
        /// colour; in every other case it returns white.
        /// </summary>
        public xColor GetBackgroundColourFromHTML()
        {
            xColor color = xColor.White;

            if (string.IsNullOrEmpty(_html))
            {
                return color;
            }

            Match match = Regex.Match(_html, "<.*?class=\"cm_bootstrap_data\".*?data-background-color=\"(#[0-9a-fA-F]{6}|#[0-9a-fA-F]{3})\".*?>", RegexOptions.IgnoreCase);
            // Here we check the Match instance.
            if (match.Success)
            {
                var key = match.Groups[1].Value;
                var converter = new ColorTypeConverter();
                try
                {
                    var thisColor = (Color)converter.ConvertFromInvariantString(key);

                    // Check if black was selected by default by Xamarin Forms
                    if (thisColor == Color.Black)
                    {
                        // A parsed black is kept only when the key spells black in full; any other
                        // key that came out black counts as a failed conversion and gives white,
                        // so the short form #000 also yields white.
                        if (!key.Equals("#000000", StringComparison.OrdinalIgnoreCase) &&
                            !key.Equals("#ff000000", StringComparison.OrdinalIgnoreCase))
                        {
                            return color;
                        }
                    }

                    return thisColor;
                }
                catch
                {
                    return color;
                }
            }
            return color;
        }

        /// <summary>
        /// Drops leading slashes and replaces each remaining "/" with "--", so "/a/b/c" becomes
        /// "a--b--c"; null stays null.
        /// </summary>
        private static string CleanCMSPageId(string pageId) => pageId?.TrimStart('/')?.Replace("/", "--");

        /// <summary>
        /// Looks the product up by item number, finds the option with the given number in its
        /// colour options, and publishes an add of one unit in the CMS PDP context. Nothing is sent
        /// when the item number is empty or when the product or option is not found. A price that
        /// does not parse becomes 0 in the bag item, while the raw price string goes into the
        /// session options.
        /// </summary>
        public async Task AddToBagAsync(string itemNumber, string optionNumber)
        {
            var catalogueService = Ioc.Default.GetRequiredService<ICatalogueService>();
            var messenger = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
            Ioc.Default.GetRequiredService<AlmeTix.Shared.Infrastructure.IExponeaTrackingService>();
            Ioc.Default.GetRequiredService<IAnalyticsService>();

            if (!string.IsNullOrEmpty(itemNumber))
            {
                var content = await catalogueService.GetContentFromItemCodeAsync(itemNumber);
                if (content != null)
                {
                    var newOption = content.Colour?.Options.Find(i => i.OptionNumber == optionNumber);
                    if (newOption != null)
                    {
                        _ = double.TryParse(newOption.Price, out var priceInDouble);
                        var bagItem = new BagItem
                        {
                            ItemName = content.ProductName,
                            ItemNumber = itemNumber,
                            OptionNumber = optionNumber,
                            Brand = content.Style?.Brand ?? string.Empty,
                            Price = priceInDouble,
                            Quantity = 1,
                            Chain = content.Style?.Chain ?? string.Empty,
                        };

                        var sessionOptions = new Dictionary<string, string>
                    {
                        { "Price", newOption.Price },
                    };

                        messenger.PublishAsync(new AddToBagMessage(bagItem, false, SourceContextType.CMSPDP, sessionOptions));
                    }
                }
            }
        }

        /// <summary>
        /// Sends the view-cart analytics event before publishing the message that opens the bag.
        /// </summary>
        private void ViewBag()
        {
            var analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
            var firebaseStrings = Ioc.Default.GetRequiredService<IFirebaseStrings>();
            analyticsService.SendEventToFirebase("Storefront_", firebaseStrings.ViewCart, "opened");
            _messengerHub.Publish(new ViewShoppingBagMessage());
        }

        private void Checkout()
        {
            var analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
            analyticsService.SendEventToFirebase("Storefront_", "pdp_start_checkout", "opened");
            _messengerHub.Publish(new CheckoutMessage());
        }

        /// <summary>
        /// Rebuilds a product id from an absolute URL: the first three path segments, which keep
        /// their trailing slashes, are joined with the first two dash-separated parts of the last
        /// segment. For example, path /a/b/c/12-34 gives "a/b/c/12-34". Empty or relative URLs
        /// publish nothing.
        /// </summary>
        public void CmsStorefrontSofasProductDetailsPageLink(string url)
        {
            if (!string.IsNullOrEmpty(url) && Uri.TryCreate(url, UriKind.Absolute, out var urlFormat))
            {
                var segments1 = urlFormat.Segments;

                //Split last section for Sofa/Bed Setting (eg. ColourId-SizeId)
                var lastSectionSplit = segments1.Last().Split("-");
                var categoryIdString = $"{segments1[1]}{segments1[2]}{segments1[3]}{lastSectionSplit[0]}-{lastSectionSplit[1]}";
                var msg = new ProductSelectedMessage(categoryIdString, SourceContextType.CMSStorefront);
                _messengerHub.Publish(msg);
            }
        }

        /// <summary>
        /// Handles JSON posted by the page's script, such as
        /// {"id":"addToBag","productID":"123","option":"45"}. Only a payload with the matching id
        /// starts an add, which runs without being awaited; its quantity field is read but the add
        /// always uses one unit. Blank or malformed JSON is ignored.
        /// </summary>
        public void AddToBagJavascriptCallback(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return;
            }

            try
            {
                var addToBagCallBackResultObject = JsonConvert.DeserializeObject<AddToBagCallbackResultObject>(json);
                if (addToBagCallBackResultObject?.Id == AddToBagCallbackId)
                {
                    AddToBagAsync(addToBagCallBackResultObject.ItemNumber, addToBagCallBackResultObject.OptionId)
                        .FireAndForget();
                }
            }
            catch (JsonException)
            {
            }
        }

        /// <summary>
        /// Starts from the fixed fallback, but when the config lists premium brands it uses the
        /// HostedSiteUrl of the first brand whose name occurs in CurrentPageId. It then appends the
        /// text between the first and second "?" of the page id, so "brand-x?colour=red" gives the
        /// brand URL plus "?colour=red".
        /// </summary>
        public string GetHostedSiteUrl()
        {
            var hostedPLPUrl = HostedSiteUrl;

            var appConfig = _clientSession.AppConfig?.PremiumBrands;
            if (appConfig != null && appConfig.Count > 0)
            {
                hostedPLPUrl = appConfig
                .FirstOrDefault(x => CurrentPageId.Contains(x.BrandName, StringComparison.OrdinalIgnoreCase))
                ?.HostedSiteUrl;
            }

            var parameters = CurrentPageId.Split("?")
                .ElementAtOrDefault(1);

            if (parameters != null)
            {
                hostedPLPUrl = hostedPLPUrl + "?" + parameters;
            }

            return hostedPLPUrl;
        }
    }

    /// <summary>
    /// Payload of the add-to-bag script callback; the JSON keys are mapped through the attributes
    /// to differently named properties.
    /// </summary>
    public class AddToBagCallbackResultObject
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("productID")]
        public string ItemNumber { get; set; }

        [JsonProperty("quantity")]
        public int Quantity { get; set; }

        [JsonProperty("option")]
        public string OptionId { get; set; }
    }
}
