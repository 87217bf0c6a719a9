/*
 * Routes incoming deep links, analytics messages and back navigation for the phone start activity,
 * and keeps the toolbar, drawers and navigation frames in step with the fragment back stack. A
 * deep link is first checked against the contingency state and feature flags, then turned into a
 * messenger message, usually with a Firebase event naming the link type. Signed-out users are sent
 * to My Account with the original link attached for some link types. Back presses are tried in
 * order: the keyword search overlay, web view history, open drawers, fragment-specific handlers,
 * and finally a press-twice-to-exit prompt. The deepLinkUsed flag links the two flows: a deep link
 * sets it, and the first back press that empties the back stack refreshes the home page and clears
 * it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.DrawerLayout.Widget;
using Next.Droid.Fragments;
using Next.Droid.Fragments.CMSStorefront;
using Next.Droid.Fragments.Common;
using Next.Droid.Fragments.Home;
using Next.Droid.Fragments.NewMenuLayout;
using Next.Droid.Fragments.BrariTra;
using Next.Droid.Fragments.PersonalisedItem;
using Next.Droid.Fragments.ProductPage;
using Next.Droid.Fragments.SearchResults;
using Next.Droid.Interfaces;
using TelmeZo.Extensions;
using TelmeZo.Messages;
using TelmeZo.Models;
using TelmeZo.Services.Interfaces;
using AlmeTix.Android.Views.Interfaces;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.LingeriePass;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.Analytics;
using AlmeTix.Shared.Messages.Favourites;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.Services.NavigationUrlParser;
using CategorySelectedMessage = AlmeTix.Shared.Messages.CategorySelectedMessage;
using SettingsMessage = TelmeZo.Messages.SettingsMessage;
using ProductPageFragment = Next.Droid.Fragments.ProductPage.ProductPageFragment;

namespace Next.Droid.Activities.Start
{
    public partial class StartPhoneActivity : StartBaseActivity, IToolbarUIController
    {
        protected void DeepLinkMessageReceived(DeepLinkMessage message)
        {
            // The flag is set before any check, so even a link dropped by contingency mode or a
            // feature gate still triggers the home refresh on a later back press to the root.
            deepLinkUsed = true;

            // Any state other than NoIssue blocks navigation entirely; only the analytics event
            // tagged contingency_mode is sent.
            if (_contingencyModeProvider.Value.State is not ContingencyState.NoIssue)
            {
                SendDeepLinkEventToFirebase(message, "contingency_mode");
                return;
            }

            // Url types without a case here (and MyAccount below) send no analytics event;
            // unlisted types are ignored without any message.
            switch (message.UrlType)
            {
                // With the CMSStorefronts feature off, storefront links are dropped silently and
                // no analytics event is sent; with it on they open the storefront page.
                case NavigationUrlType.CMSStorefront:
                    if (!_featureService.IsFeatureActive("CMSStorefronts"))
                    {
                        break;
                    }

                    // The published messages are not awaited in this switch, so navigation
                    // continues after this method has already returned.
                    var cmsStorefrontPageId = _cmsUrlProvider.GetCMSStorefront(message.CanonicalUrl);
                    SendDeepLinkEventToFirebase(message, "storefront");
                    _messageService.PublishAsync(new CMSStorefrontSelectedMessage
                    {
                        PageId = cmsStorefrontPageId
                    });
                    break;
                case NavigationUrlType.ProductListPageClearanceCategory:
                {
                    //which part of the canonical url we're after depends on whether we're opened via Canonical url (ends with /clearance) or via url rewrite (do not end with /clearance).
                    if (message.CanonicalUrl.TrimEnd('/').EndsWith("/clearance"))
                    {
                        // A canonical clearance URL such as "/shop/clearance/" trims to
                        // "/shop/clearance" and matches, so it is handled as a storefront,
                        // including the CMSStorefronts gate. Rewritten URLs that don't end this
                        // way go on to the category lookup below.
                        goto case NavigationUrlType.CMSStorefront;
                    }

                    // The URL is resolved as a clearance category, but the published message below
                    // uses SearchType.Category, with false as its last argument where the plain
                    // category case passes true.
                    var clearanceUrl =
                        _cmsUrlProvider.GetCMSCategoryUrl(message.CanonicalUrl, SearchType.ClearanceCategory, false);
                    // An unresolved URL drops the link before any analytics event, so only
                    // resolvable clearance links are counted.
                    if (string.IsNullOrEmpty(clearanceUrl))
                    {
                        break;
                    }

                    SendDeepLinkEventToFirebase(message, "product_list_page_clearance_category");
                    var clearanceCategorySelectedMessage =
                        new CategorySelectedMessage(clearanceUrl, SearchType.Category, false);
                    MessengerHub.PublishAsync(clearanceCategorySelectedMessage);
                    break;
                }

                case NavigationUrlType.ProductListPageCategory:
                {
                    var searchListUrl = _cmsUrlProvider.GetCMSCategoryUrl(message.CanonicalUrl,
                        SearchType.Category, true);

                    if (string.IsNullOrEmpty(searchListUrl))
                    {
                        break;
                    }

                    SendDeepLinkEventToFirebase(message, "product_list_page_category");
                    var productListCategorySelectedMessage =
                        new CategorySelectedMessage(searchListUrl, SearchType.Category, true);
                    MessengerHub.PublishAsync(productListCategorySelectedMessage);
                    break;
                }

                case NavigationUrlType.ProductDetailsPage:
                {
                    // The event is sent before the product id is checked, so links whose id fails
                    // the check are still counted.
                    SendDeepLinkEventToFirebase(message, "product_page");
                    // The TryCreate result is ignored; when parsing fails productUrl is null and
                    // productId falls back to an empty string.
                    Uri.TryCreate(message.CanonicalUrl, UriKind.RelativeOrAbsolute, out var productUrl);
                    // The last path segment is taken as the item code, e.g. "/style/st123/123456"
                    // gives "123456".
                    var productId = productUrl?.Segments?.LastOrDefault() ?? string.Empty;
                    // The dashed form is used only for this emptiness test; the message below
                    // carries the undashed productId.
                    if (string.IsNullOrEmpty(_itemCodeFormatProvider.AddDashesInItemCode(productId)))
                    {
                        break;
                    }

                    var productSelectedMessage = new ProductSelectedMessage(null, productId);
                    MessengerHub.PublishAsync(productSelectedMessage);
                    break;
                }

                case NavigationUrlType.ProductListPageKeyword:
                {
                    // As with product pages, the event is sent before the URL is resolved, so
                    // unresolvable keyword links are still counted.
                    SendDeepLinkEventToFirebase(message, "product_list_page_keyword");
                    var searchAllUrl =
                        _cmsUrlProvider.GetCMSCategoryUrl(message.CanonicalUrl, SearchType.Keyword, false);

                    if (string.IsNullOrEmpty(searchAllUrl))
                    {
                        break;
                    }

                    var keywordSearchMessage = new PerformKeywordSearchMessage(searchAllUrl,
                        searchType: SearchType.Keyword);

                    MessengerHub.PublishAsync(keywordSearchMessage);
                    break;
                }

                case NavigationUrlType.Settings:
                    SendDeepLinkEventToFirebase(message, "settings");
                    MessengerHub.PublishAsync(new SettingsMessage(true));
                    break;

                case NavigationUrlType.StoreLocator:
                    SendDeepLinkEventToFirebase(message, "storelocator");
                    MessengerHub.PublishAsync(new StoreLocatorMessage());
                    break;

                case NavigationUrlType.BarcodeScanner:
                    SendDeepLinkEventToFirebase(message, "barcodeScanner");
                    MessengerHub.PublishAsync(new BarcodeScannerMessage());
                    break;

                case NavigationUrlType.Favourites:
                {
                    // This gate reads the session's feature list rather than the feature service;
                    // with it off the link is dropped silently.
                    if (!_clientSession.FeatureEnabled("Favourites"))
                    {
                        break;
                    }

                    SendDeepLinkEventToFirebase(message, "favourites");
                    // Signed-out users get My Account with the original deep link attached as
                    // FollowOnEventMessage instead of the favourites page.
                    if (IsDeepLinkUserLoggedIn())
                    {
                        MessengerHub.PublishAsync(new FavouritesMessage(true));
                    }
                    else
                    {
                        MessengerHub.PublishAsync(new MyAccountMessage
                        {
                            FollowOnEventMessage = message
                        });
                    }

                    break;
                }

                case NavigationUrlType.ShoppingBag:
                {
                    SendDeepLinkEventToFirebase(message, "shoppingBag");
                    // The bag has no feature gate, but the same signed-in check as favourites
                    // decides between the bag and My Account.
                    if (IsDeepLinkUserLoggedIn())
                    {
                        MessengerHub.PublishAsync(new ViewShoppingBagMessage(true));
                    }
                    else
                    {
                        MessengerHub.PublishAsync(new MyAccountMessage
                        {
                            FollowOnEventMessage = message
                        });
                    }

                    break;
                }

                case NavigationUrlType.MyAccount:
                    // My Account receives the canonical URL as its target, and no analytics event
                    // is sent for this type.
                    MessengerHub.PublishAsync(new MyAccountMessage
                    {
                        TargetUrl = message.CanonicalUrl
                    });
                    break;

                case NavigationUrlType.AppStore:
                    SendDeepLinkEventToFirebase(message, "appstore");
                    MessengerHub.PublishAsync(new AppStoreMessage());
                    break;

                case NavigationUrlType.LingeriePass:
                    // Gated through the FeatureService property with the brapassport key; the
                    // lingerie pass branch sends no analytics event in any path.
                    if (!FeatureService.IsFeatureActive("brapassport"))
                    {
                        break;
                    }

                    if (IsDeepLinkUserLoggedIn())
                    {
                        // The stored band size is read on a pool thread and not awaited. An empty
                        // or missing value sends the user to the details form, any stored value to
                        // the recommendation screen.
                        Task.Run(async () =>
                        {
                            var bandSize = await _keyValueStorageService.LocalGetAsync(
                                "lingerie_passport_band_size", string.Empty);

                            if (string.IsNullOrEmpty(bandSize))
                            {
                                MessengerHub.PublishAsync(new LingeriePassDetailsMessage());
                            }
                            else
                            {
                                MessengerHub.PublishAsync(new LingeriePassRecommendationMessage());
                            }
                        });
                    }
                    else
                    {
                        MessengerHub.PublishAsync(new MyAccountMessage
                        {
                            FollowOnEventMessage = message
                        });
                    }

                    break;
            }
        }

        /// <summary>
        /// Any one of four signals counts as logged in: a non-empty first name cookie, a full or
        /// soft login, or the static branch login state. A null cookie set gives a null name, which
        /// counts as empty.
        /// </summary>
        public bool IsDeepLinkUserLoggedIn() =>
            !string.IsNullOrEmpty(_clientSession.AppCookies?.FirstName) ||
            _clientSession.IsLoggedIn ||
            _clientSession.IsSoftLoggedIn ||
            ClientSession.BranchLoggedInState;

        private void AnalyticsMessageReceived(AnalyticsMessage obj)
        {
            // The push click is tracked on the first analytics message that arrives once a session
            // exists. The flag is only set when the launch intent carries push_attributes, so
            // other launches keep checking.
            if (_clientSession.CurrentSession != null && !HasPushBeenTracked)
            {
                var extras = Intent?.Extras;

                if (extras is not null && extras.ContainsKey("push_attributes"))
                {
                    TrackPushClicked(extras);
                    HasPushBeenTracked = true;
                }
            }

            // Message types other than these two are ignored here apart from the push check above.
            switch (obj.MessageType)
            {
                case AnalyticsMessageType.TrackScreenName:
                    AnalyticsService.TrackScreenName(obj.ScreenClass, obj.ScreenName, obj.Attributes);
                    break;
                case AnalyticsMessageType.TrackUserProperty:
                    AnalyticsService.SetFirebaseUserProperty(obj.UserPropertyKey, obj.UserPropertyValue);
                    break;
            }
        }

        private void UpdateLeftNavigationDrawer()
        {
            // Marshalled to the UI thread because it is called from messenger handlers as well as
            // from back press handling.
            RunOnUiThread(() =>
            {
                // The end-side drawer and the bag button and count are usable only while checkout
                // is enabled; otherwise they are hidden (still taking layout space) and the drawer
                // is locked closed.
                if (ClientSession.Current.IsCheckoutEnabled)
                {
                    bagImageButton.Visibility = ViewStates.Visible;
                    bagItemCountTextView.Visibility = ViewStates.Visible;
                    drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeUnlocked, (int)GravityFlags.End);
                }
                else
                {
                    bagImageButton.Visibility = ViewStates.Invisible;
                    bagItemCountTextView.Visibility = ViewStates.Invisible;
                    drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed, (int)GravityFlags.End);
                }
            });
        }

        private void FeaturesChangedMessageReceived(FeaturesChangedMessage obj)
        {
            // A feature change can switch checkout on or off, so the bag controls and end drawer
            // are re-evaluated.
            UpdateLeftNavigationDrawer();
        }

        public void RateAppMessageReceived(RateAppMessage message)
        {
            // The review request is not awaited; FireAndForget receives the handler name along
            // with the task.
            _appReviewService.RequestReviewAsync(message.IsInitiatedByUser).FireAndForget(null, nameof(RateAppMessageReceived));
        }

        /// <summary>
        /// Override Andriod action back arrow icon event to open the drawer for left navigation bar!
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // It can open left drawer only [DrawerIndicatorEnable = true] 
            if (DrawerToggle.DrawerIndicatorEnabled && item.ItemId == Android.Resource.Id.Home)
            {
                drawerLayout.OpenDrawer((int)GravityFlags.Start);
            }
            else if (item.ItemId == Android.Resource.Id.Home)
            {
                // With the drawer indicator disabled, the toolbar home arrow behaves like the
                // hardware back button.
                OnBackPressed();
            }

            // The base handler runs for every item, including after the drawer or back handling
            // above, and its result is returned.
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Method to refresh home page when deep link used, 
        /// rather than a product having left a shopping bag incorrectly populated
        /// By Default to call from OnBackPressed method (fragment merged to a single method to do this)
        /// </summary>
        private void DeepLinkUsedRefreshHomepage()
        {
            // The refresh waits until the back stack is empty, so the home page is current when it
            // reappears; clearing the flag limits it to once per deep link.
            if (deepLinkUsed && this.SupportFragmentManager.BackStackEntryCount == 0)
            {
                RefreshHomepage();
                deepLinkUsed = false;
            }
        }

        private void RefreshHomepage()
        {
            // The spinner is forced on at once so the refresh shows before the home page reloads.
            _homeFragment.LoadingSpinner.ForceAnimation();
            _homeFragment.ViewModel.ForceRefresh = true; // enable home page api to execute
        }
        public override void OnBackPressed()
        {

            // Any NullReferenceException in the chain below falls back to the platform's default
            // back behaviour.
            try
            {
                var fragment = this.SupportFragmentManager.Fragments.LastOrDefault();

                // After the search results changed orientation, their back stack view is made
                // visible again unless a search results fragment is still on top.
                if (_searchResultOrientationChanged)
                {
                    if (fragment is not SearchResultsPhoneFragment && fragment is not SearchResultsPhoneFragmentV2)
                    {
                        SetSearchResultBackStackVisibitly(ViewStates.Visible);
                    }
                }
                // An open keyword search overlay is dismissed first and takes priority over every
                // other back action.
                if (keywordSearchVisible)
                {
                    DismissKeywordSearch();
                }
                else
                {
                    AndroidX.Fragment.App.Fragment baseFragment = null;
                    // With an empty back stack baseFragment stays null, which leads to the drawer
                    // check or the exit prompt below.
                    if (this.SupportFragmentManager.BackStackEntryCount > 0)
                    {
                        baseFragment = SupportFragmentManager.Fragments.Where(f => f != null).LastOrDefault();
                    }

                    // A web view fragment goes back through its own history first and is popped
                    // only when no history is left.
                    if (baseFragment is IWebView webView)
                    {
                        var webViewObject = baseFragment as IWebView;
                        if (webViewObject.HasHistoricNav())
                        {
                            webViewObject.NavigateBack();
                        }
                        else
                        {
                            // Before popping the web view, the order tracking button is re-enabled
                            // and the bag session and drawer state are refreshed, then the new top
                            // fragment resynchronises the toolbar and mega nav.
                            if (orderTrackingDisplayOnNavBar)
                            {
                                TrackOrdersButton.Enabled = true;
                            }
                            shoppingBagPhoneFragment.UpdateBagSessionState();
                            UpdateLeftNavigationDrawer();
                            this.SupportFragmentManager.PopBackStackImmediate();
                            (this.SupportFragmentManager.Fragments.Last() as BaseFragment)
                                ?.SynchroniseToolbarAndMegaNav();
                        }
                    }
                    else if (drawerLayout.IsDrawerOpen((int)GravityFlags.Start) ||
                             drawerLayout.IsDrawerOpen((int)GravityFlags.End))
                    {
                        // Open drawers are closed instead of popping a fragment; this only runs
                        // when the top fragment is not a web view.
                        drawerLayout.CloseDrawers();
                    }
                    else if (baseFragment != null)
                    {
                        if (baseFragment is BaseFragment)
                        {
                            if ((baseFragment as BaseFragment).IsAdded)
                            {
                                // A fragment with its own child back stack handles the press
                                // itself, ahead of the type-specific cases.
                                if ((baseFragment as BaseFragment).ChildFragmentManager?.BackStackEntryCount > 0)
                                {
                                    (baseFragment as BaseFragment).OnBackPressed();
                                }
                                else if (baseFragment is ExperianFragment || baseFragment is CardFragment)
                                {
                                    PopBraritraFragments();
                                }
                                else if (baseFragment is ProductPageFragment productPageFragment)
                                {
                                    productPageFragment.OnBackPressed();
                                }
                                else if (baseFragment is FormsContainerFragment<PdpComponentHostViewModel>)
                                {
                                    // This container is popped directly, without the title update
                                    // that OnBackPressDefault performs.
                                    SupportFragmentManager.PopBackStackImmediate();
                                }
                                else if (baseFragment is ImageZoomFragment imageZoomFragment)
                                {
                                    imageZoomFragment.OnBackPressed();
                                }
                                else if (baseFragment is CMSStorefrontFragment cmsStorefrontFragment)
                                {
                                    cmsStorefrontFragment.OnBackPressed();
                                }
                                else if (baseFragment is PersonalisedItemFragment personalisedItemFragment)
                                {
                                    // The personalised item fragment returns false when it does
                                    // not consume the press, and the default pop follows.
                                    if (!personalisedItemFragment.OnBackButtonPressed())
                                    {
                                        OnBackPressDefault(baseFragment);
                                    }
                                }
                                else if (baseFragment is NMLCollectionsFragment collectionsFragment)
                                {
                                    collectionsFragment.OnBackPressed();
                                    // This pop is queued rather than immediate, unlike the other
                                    // paths here.
                                    this.SupportFragmentManager.PopBackStack();
                                }
                                else
                                {
                                    OnBackPressDefault(baseFragment);
                                    // The fragment now on top after the pop decides the toolbar
                                    // title; an empty title removes the text, except for the PDP
                                    // forms container.
                                    baseFragment = SupportFragmentManager.Fragments.LastOrDefault(f => f != null);

                                    if (baseFragment is not FormsContainerFragment<PdpComponentHostViewModel>)
                                    {
                                        string lastFragmentTitle = (baseFragment as BaseFragment)?.Title;

                                        if (string.IsNullOrEmpty(lastFragmentTitle)) RemoveToolbarTitleText();
                                    }
                                }
                            }
                            else
                            {
                                // A fragment not yet added cannot handle the press, so it is
                                // simply popped.
                                OnBackPressDefault(baseFragment);
                            }
                        }
                        else if (baseFragment is IBarcodeView)
                        {
                            PopBackToBarcodeFragment(false);
                        }
                        else
                        {
                            OnBackPressDefault(baseFragment);
                        }

                        // Runs after every pop path in this branch, so a deep link that returned
                        // the user to the root refreshes the home page.
                        DeepLinkUsedRefreshHomepage();
                    }
                    else
                    {
                        // At the root with no drawer open, back goes to the exit prompt.
                        HandleLastBackPressTime();
                    }
                }
            }
            catch (NullReferenceException)
            {
                base.OnBackPressed();
            }
        }

        private void HandleLastBackPressTime()
        {
            // Ticks divided by 10000 gives milliseconds. A press outside the exitTimeMs window
            // shows the toast and records the time; a second press within the window finishes the
            // activity. For example, with a 2000 ms window, presses 1500 ms apart exit.
            if (lastBackPressTime < DateTime.Now.Ticks / 10000 - exitTimeMs)
            {
                exitToast = Toast.MakeText(this, "Press again to exit the app.".Translate(), ToastLength.Long);
                exitToast.Show();
                lastBackPressTime = DateTime.Now.Ticks / 10000;
            }
            else
            {
                if (exitToast != null)
                {
                    // The pending toast is cancelled so it does not remain on screen after the
                    // activity finishes.
                    exitToast.Cancel();
                }

                Finish();
            }
        }

        private void OnBackPressDefault(AndroidX.Fragment.App.Fragment activeFragment)
        {
            // The pop is immediate so the fragment list read on the next line already reflects the
            // new top fragment.
            this.SupportFragmentManager.PopBackStackImmediate();
            AndroidX.Fragment.App.Fragment fragment = this.SupportFragmentManager.Fragments.Last();
            var baseFragment = fragment as BaseFragment;

            string fragmentTitle = string.Empty;
            if (baseFragment == null)
            {
                // Fragments outside BaseFragment get their title from GetFragmentTitle.
                fragmentTitle = GetFragmentTitle(fragment);
            }
            else
            {
                fragmentTitle = baseFragment.Title;
            }

            // An empty title leaves the current toolbar text unchanged rather than clearing it.
            if (!string.IsNullOrEmpty(fragmentTitle))
            {
                AddToolbarTitleText(fragmentTitle);
            }
            // The bottom navigation selection is cleared after every default pop.
            navigationBarFragment.ClearSelection();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions,
            [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // Only request code 122 is handled here; the pending web view download is queued only
            // when at least one result came back, the first was granted and a request is waiting.
            if (requestCode == 122 && grantResults.Length != 0 && grantResults[0] == Permission.Granted &&
                PendingWebViewRequest != null)
            {
                var dm = (DownloadManager)GetSystemService(Context.DownloadService);
                dm.Enqueue(PendingWebViewRequest);
            }
        }

        protected void OnBackStackChanged(object e, EventArgs args)
        {
            // Only visible BaseFragment instances count; the last such fragment in the manager's
            // list drives the chrome below.
            var lastVisibleFragment = this.SupportFragmentManager?.Fragments?.OfType<BaseFragment>()
                .LastOrDefault(f => f != null && f.IsVisible);
            // An empty back stack restores the root layout: toolbar as action bar, drawer
            // indicator on, navigation highlight cleared with null, primary nav shown.
            if (this.SupportFragmentManager.BackStackEntryCount == 0)
            {
                SetSupportActionBar(Toolbar);
                DrawerToggle.DrawerIndicatorEnabled = true;
                MessengerHub.PublishAsync(new NavigationHighlightMessage(null));
                PrimaryNavFrame.Visibility = ViewStates.Visible;
            }
            else if (lastVisibleFragment != null)
            {
                PrimaryNavFrame.Visibility = lastVisibleFragment.HidePrimaryNavigation ? ViewStates.Gone : ViewStates.Visible;

                // The navigation bar fragment is excluded from setting the drawer indicator, so it
                // keeps whatever state the content fragment set.
                if (lastVisibleFragment is not NavigationBarFragment)
                {
                    DrawerToggle.DrawerIndicatorEnabled = lastVisibleFragment.DrawerIndicatorEnabled;
                }
                // OnVisible is called only when the back stack is non-empty, not when returning to
                // the root.
                lastVisibleFragment.OnVisible();
            }

            // Full-screen fragments leave the ad tray as it was. Otherwise it shows only on the
            // home fragment and only when an ad tray fragment exists.
            if (lastVisibleFragment is not null && !lastVisibleFragment.IsFullScreen)
            {
                var shouldShowAdTray = lastVisibleFragment is HomeFragment && AdTrayFragment is not null;
                _adTrayLayout.Visibility = shouldShowAdTray ? ViewStates.Visible : ViewStates.Gone;
            }
        }
    }
}
