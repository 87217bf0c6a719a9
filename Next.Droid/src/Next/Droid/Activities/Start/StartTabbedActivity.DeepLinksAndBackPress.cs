/*
 * Routes incoming hub messages and Android callbacks for the tabbed start activity: deep links,
 * analytics, feature changes, permission and activity results, and the back button. Most handlers
 * check features or sign-in state and then publish a new message on MessengerHub rather than
 * navigating directly, so other receivers do the actual page changes. Navigation happens in two
 * layers: a full-screen layer on the activity's own SupportFragmentManager, and per-tab stacks
 * owned by the fragment navigation controllers, one of which is active. Navigate and the
 * back-press handlers keep the drawer indicator, toolbar and bottom navigation selection in step
 * with whichever layer is showing a fragment.
 */
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using AndroidX.Browser.CustomTabs;
using AndroidX.Fragment.App;
using Google.Android.Material.Navigation;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Fragments;
using Next.Droid.Fragments.NewMenuLayout;
using Next.Droid.Fragments.ProductPage;
using Next.Droid.Fragments.Web;
using TelmeZo.Messages;
using TelmeZo.Messages.Braritra;
using TelmeZo.Models;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Android.AndroidInterfaceImplementations.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.LingeriePass;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.Analytics;
using AlmeTix.Shared.Messages.Favourites;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Essentials;
using DownloadManager = Android.App.DownloadManager;
using Result = Android.App.Result;
using Uri = Android.Net.Uri;
using View = Android.Views.View;
using NavigationUrlParser = AlmeTix.Shared.Services.NavigationUrlParser;

namespace Next.Droid.Activities.Start
{
    public partial class StartTabbedActivity : StartBaseActivity, View.IOnClickListener, NavigationBarView.IOnItemSelectedListener
    {
        #region Message Receivers

        /// <summary>
        /// Opening the store runs without being awaited; the AppStore deep link below publishes
        /// this same message type.
        /// </summary>
        private void AppStoreMessageReceived(AppStoreMessage appStoreMessage)
        {
            OpenPlayStoreAsync().FireAndForget();
        }
        /// <summary>
        /// The active tab is whatever tab the current fragment navigation controller was built for.
        /// </summary>
        public ValvaVexTab GetActiveTab()
        {
            return _activeFragmentNavigationController.TabType;
        }

        /// <summary>
        /// Logs the task id and closes only this activity instance.
        /// </summary>
        void DisposeActivityMessageReceived(DisposeActivityMessage obj)
        {
            Console.WriteLine("Activity Closed" + TaskId);

            Finish();
        }

        /// <summary>
        /// Pushes session and device facts to Firebase as user properties; boolean values are sent
        /// as lower-case "true" or "false" text, except screen_reader, which uses Convert.ToString.
        /// </summary>
        private void SetUserProperties()
        {
            // The version string joins version and build with a dash, as built by
            // GetVersionAndBuildNumber.
            _analyticsService.SetFirebaseUserProperty("site_version", GetVersionAndBuildNumber());
            _analyticsService.SetFirebaseUserProperty("logged_in_status", _clientSession.IsLoggedIn.ToString().ToLower());
            _analyticsService.SetFirebaseUserProperty("site_layout", "app");
            _analyticsService.SetFirebaseUserProperty("device_type", "Android");
            // With no session or cookies, rpid is sent as an empty string instead of being
            // skipped.
            _analyticsService.SetFirebaseUserProperty("rpid", _clientSession?.AppCookies?.RPId ?? string.Empty);
            // When the session or country is missing, the country defaults to "GB" and the
            // language to "EN" (as when a language has no ISO code). A country with a null
            // CountryCode would still throw in ToUpper.
            _analyticsService.SetFirebaseUserProperty("site_country", _clientSession?.Country?.CountryCode.ToUpper() ?? "GB");
            _analyticsService.SetFirebaseUserProperty(
                "site_country_language",
                _clientSession?.Country?.SelectedLanguage?.ISOLanguageCode?.ToUpper() ?? "EN");
            _analyticsService.SetFirebaseUserProperty(
                "screen_reader",
                Convert.ToString(_accessibilityService.IsScreenReaderEnabled));

            // Sent as "true" only when a Custom Tabs capable browser is found on the device.
            _analyticsService.SetFirebaseUserProperty(
                _firebaseStrings.ChromeTabsSupported,
                CheckIfDeviceSupportsChromeTabs().ToString().ToLower());
        }

        /// <summary>
        /// Asks the package manager for every activity that can view an ordinary http URL, collects
        /// their package names, and lets CustomTabsClient pick one that supports Custom Tabs; a
        /// null pick means no such browser. The true argument tells it to ignore the default
        /// browser preference.
        /// </summary>
        private bool CheckIfDeviceSupportsChromeTabs()
        {
            Intent intent = new Intent(Intent.ActionView, Uri.Parse("http://www.shop.example"));
            var pm = this.BaseContext.PackageManager;
            var otherBrowsers = this.BaseContext.PackageManager.QueryIntentActivities(intent, 0)
                .Select(x => x.ActivityInfo.PackageName).ToList();
            return CustomTabsClient.GetPackageName(BaseContext, otherBrowsers, true) != null;
        }

        /// <summary>
        /// Joins the two strings with a dash; for version "2.1" and build "45" the result is
        /// "2.1-45".
        /// </summary>
        public string GetVersionAndBuildNumber()
        {
            return $"{_essentials.GetVersionString()}-{_essentials.GetBuildString()}";
        }

        /// <summary>
        /// Maps each parsed deep link type to a hub message and logs a Firebase deep-link event
        /// naming the destination, or "N/A" when the link is dropped because a feature is off or
        /// nothing matched.
        /// </summary>
        protected void DeepLinkMessageReceived(DeepLinkMessage message)
        {
            // Any contingency state other than NoIssue drops every deep link; only a
            // "contingency_mode" event is logged.
            if (_contingencyModeProvider.Value.State != ContingencyState.NoIssue)
            {
                SendDeepLinkEventToFirebase(message, "contingency_mode");
                return;
            }

            var canonicalUrl = message.CanonicalUrl;
            string storefrontId;
            switch (message.UrlType)
            {
                // Storefront links need the CMSStorefronts feature; without it nothing is
                // published.
                case (NavigationUrlParser.NavigationUrlType.CMSStorefront):
                    if (!_featureService.IsFeatureActive("CMSStorefronts"))
                    {
                        //exit if feature is not active
                        SendDeepLinkEventToFirebase(message, "N/A");
                        return;
                    }

                    // TrimEnd lets both ".../clearance" and ".../clearance/" take this branch.
                    if (canonicalUrl.TrimEnd('/').EndsWith("/clearance"))
                    {
                        storefrontId = _cmsUrlProvider.GetCMSStorefront(message.CanonicalUrl);
                        SendDeepLinkEventToFirebase(message, "storefront");
                        var clearanceMessage = new CMSStorefrontSelectedMessage
                        {
                            PageId = storefrontId,
                            ReplaceInNavigationStack = message.ReplaceInNavigationStack
                        };
                        MessengerHub.PublishAsync(clearanceMessage);
                    }
                    else
                    {
                        storefrontId = _cmsUrlProvider.GetCMSStorefront(message.CanonicalUrl);
                        SendDeepLinkEventToFirebase(message, "storefront");
                        var storefrontMessage = new CMSStorefrontSelectedMessage
                        {
                            PageId = storefrontId,
                            ReplaceInNavigationStack = message.ReplaceInNavigationStack
                        };
                        MessengerHub.PublishAsync(storefrontMessage);
                    }

                    break;
                // The CMS lookup turns the canonical URL into a category; an empty result means no
                // page is opened.
                case (NavigationUrlParser.NavigationUrlType.ProductListPageCategory):
                    var category = _cmsUrlProvider.GetCMSCategoryUrl(message.CanonicalUrl);
                    if (!string.IsNullOrEmpty(category))
                    {
                        SendDeepLinkEventToFirebase(message, "product_list_page_category");
                        var plpMessage = new CategorySelectedMessage(category);
                        MessengerHub.PublishAsync(plpMessage);
                    }
                    else
                    {
                        //exit if no canonical match found
                        SendDeepLinkEventToFirebase(message, "N/A");
                    }

                    break;

                // Clearance categories are gated by the same CMSStorefronts feature as storefronts
                // and are looked up with SearchType.ClearanceCategory.
                case (NavigationUrlParser.NavigationUrlType.ProductListPageClearanceCategory):
                    if (!_featureService.IsFeatureActive("CMSStorefronts"))
                    {
                        //exit if feature is not active
                        SendDeepLinkEventToFirebase(message, "N/A");
                        return;
                    }

                    var clearancecategory = _cmsUrlProvider.GetCMSCategoryUrl(message.CanonicalUrl, SearchType.ClearanceCategory);
                    if (!string.IsNullOrEmpty(clearancecategory))
                    {
                        SendDeepLinkEventToFirebase(message, "product_list_page_clearance_category");
                        var plpMessage = new CategorySelectedMessage(clearancecategory, SearchType.ClearanceCategory);
                        MessengerHub.PublishAsync(plpMessage);
                    }
                    else
                    {
                        //exit if no canonical match found
                        SendDeepLinkEventToFirebase(message, "N/A");
                    }

                    break;

                // The product id is the last path segment of the canonical URL, e.g.
                // ".../style/g12345" gives "g12345".
                case (NavigationUrlParser.NavigationUrlType.ProductDetailsPage):
                    SendDeepLinkEventToFirebase(message, "product_page");
                    // If the URL is not absolute, TryCreate leaves uri null, so productId becomes
                    // an empty string.
                    System.Uri.TryCreate(message.CanonicalUrl, UriKind.Absolute, out var uri);
                    var productId = uri?.Segments?.LastOrDefault() ?? string.Empty;
                    // The dashed item code is only tested for emptiness; the published message
                    // carries the undashed segment.
                    if (!string.IsNullOrEmpty(Ioc.Default.GetRequiredService<IItemCodeFormatProvider>().AddDashesInItemCode(productId)))
                    {
                        var productMessage = new ProductSelectedMessage(SourceContextType.UnknownSource, productId);
                        MessengerHub.PublishAsync(productMessage);
                    }
                    else
                    {
                        //exit if no match product or style id matches found
                        SendDeepLinkEventToFirebase(message, "N/A");
                    }

                    break;
                // Keyword links are looked up with SearchType.Keyword and open a keyword search
                // rather than a category page.
                case (NavigationUrlParser.NavigationUrlType.ProductListPageKeyword):
                    SendDeepLinkEventToFirebase(message, "product_list_page_keyword");
                    var searchCategoryName = _cmsUrlProvider.GetCMSCategoryUrl(message.CanonicalUrl, SearchType.Keyword);
                    if (!string.IsNullOrEmpty(searchCategoryName))
                    {
                        var plpMessage = new PerformKeywordSearchMessage(searchCategoryName);
                        MessengerHub.PublishAsync(plpMessage);
                    }
                    else
                    {
                        //exit if no canonical match found
                        SendDeepLinkEventToFirebase(message, "N/A");
                    }

                    break;

                case NavigationUrlParser.NavigationUrlType.Settings:
                    SendDeepLinkEventToFirebase(message, "settings");
                    MessengerHub.PublishAsync(new SettingsMessage());
                    break;

                case NavigationUrlParser.NavigationUrlType.StoreLocator:
                    {
                        SendDeepLinkEventToFirebase(message, "storelocator");
                        MessengerHub.PublishAsync(new StoreLocatorMessage());
                        break;
                    }
                case NavigationUrlParser.NavigationUrlType.BarcodeScanner: {
                        SendDeepLinkEventToFirebase(message, "barcodeScanner");
                        MessengerHub.PublishAsync(new BarcodeScannerMessage());
                        break;
                    }
                // Favourites links are dropped when the Favourites feature is off.
                case NavigationUrlParser.NavigationUrlType.Favourites:
                    if (!_featureService.IsFeatureActive("Favourites"))
                    {
                        //exit if feature is not active
                        SendDeepLinkEventToFirebase(message, "N/A");
                        return;
                    }

                    SendDeepLinkEventToFirebase(message, "favourites");
                    // A signed-out user is sent to the account screen instead, with the original
                    // deep link attached as its follow-on message.
                    if (IsDeepLinkUserLoggedIn())
                    {
                        var message2 = new FavouritesMessage();
                        MessengerHub.PublishAsync(message2);
                    }
                    else
                    {
                        var request = new MyAccountMessage(MyAccountMessageInstruction.Open)
                        {
                            FollowOnEventMessage = message
                        };
                        MessengerHub.PublishAsync(request);
                    }

                    break;

                // Same sign-in rule as favourites, without a feature check.
                case NavigationUrlParser.NavigationUrlType.ShoppingBag:
                    SendDeepLinkEventToFirebase(message, "shoppingBag");
                    if (IsDeepLinkUserLoggedIn())
                    {
                        MessengerHub.PublishAsync(new ViewShoppingBagMessage(true));
                    }
                    else
                    {
                        var request = new MyAccountMessage(MyAccountMessageInstruction.Open)
                        {
                            FollowOnEventMessage = message
                        };
                        MessengerHub.PublishAsync(request);
                    }

                    break;
                // Republishes as AppStoreMessage, which AppStoreMessageReceived turns into opening
                // the store.
                case NavigationUrlParser.NavigationUrlType.AppStore:
                    SendDeepLinkEventToFirebase(message, "appstore");
                    var targetUrlMessage = new AppStoreMessage();

                    MessengerHub.PublishAsync(targetUrlMessage);

                    break;
                // The account screen opens with the deep link URL as its target, with no sign-in
                // check here.
                case NavigationUrlParser.NavigationUrlType.MyAccount:
                    SendDeepLinkEventToFirebase(message, "account");
                    var request1 = new MyAccountMessage(MyAccountMessageInstruction.Open)
                    {
                        TargetUrl = message.CanonicalUrl
                    };
                    MessengerHub.PublishAsync(request1);
                    break;
                // Requires the brapassport feature and a signed-in user; signed-out users go to
                // the account screen carrying this link.
                case NavigationUrlParser.NavigationUrlType.LingeriePass:
                    if (_featureService.IsFeatureActive("brapassport"))
                    {
                        if (IsDeepLinkUserLoggedIn())
                        {
                            // Runs on a worker because the stored band size is read
                            // asynchronously; the tab switch is therefore marshalled back to the
                            // UI thread.
                            Task.Run(async () => 
                            {
                                if (_activeFragmentNavigationController.TabType != ValvaVexTab.LingeriePass)
                                {
                                    RunOnUiThread(() =>
                                    {
                                        SwitchTab(ValvaVexTab.LingeriePass);
                                    });
                                }

                                // No stored band size opens the details page; any stored value
                                // opens the recommendation page.
                                if(string.IsNullOrEmpty(await _keyValueStorageService.LocalGetAsync<string>("lingerie_passport_band_size", string.Empty)))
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
                            var request2 = new MyAccountMessage(MyAccountMessageInstruction.Open)
                            {
                                FollowOnEventMessage = message
                            };
                            MessengerHub.PublishAsync(request2);
                        }
                    }
                    else
                    {
                        SendDeepLinkEventToFirebase(message, "N/A");
                    }
                    break;
                case NavigationUrlParser.NavigationUrlType.HomePage:
                    SendDeepLinkEventToFirebase(message, "homepage");
                    MessengerHub.PublishAsync(new HomeMessage());
                    break;
                // Help opens with an empty page id and not full screen.
                case (NavigationUrlParser.NavigationUrlType.Help):
                    SendDeepLinkEventToFirebase(message, "help");
                    var helpZendeskMsg = new ZendeskHelpPageSelectedMessage(string.Empty)
                    {
                        FullScreen = false
                    };
                    MessengerHub.PublishAsync(helpZendeskMsg);
                    break;
                // Privacy and terms both use HelpMessage with a fixed page slug and not full
                // screen.
                case (NavigationUrlParser.NavigationUrlType.Privacy):
                    SendDeepLinkEventToFirebase(message, "privacy");
                    var privacyMsg = new HelpMessage("cookies-and-privacy-policy")
                    {
                        Fullscreen = false
                    };
                    MessengerHub.PublishAsync(privacyMsg);
                    break;
                case (NavigationUrlParser.NavigationUrlType.Terms):
                    SendDeepLinkEventToFirebase(message, "terms");
                    var termsMsg = new HelpMessage("terms-and-conditions")
                    {
                        Fullscreen = false
                    };
                    MessengerHub.PublishAsync(termsMsg);
                    break;
                // Link types with no case here are logged as "N/A" and ignored.
                default:
                    SendDeepLinkEventToFirebase(message, "N/A");
                    break;
            }
        }

        /// <summary>
        /// Branch links are ignored in contingency mode; otherwise session setup is completed
        /// through InitSessionComplete.
        /// </summary>
        private void BranchDeepLinkMessageRecieved(BranchDeepLinkMessage message)
        {
            if (_contingencyModeProvider.Value.State != ContingencyState.NoIssue)
            {
                return;
            }

            InitSessionComplete();
        }

        /// <summary>
        /// Counts as signed in when the session has a first-name cookie, a full login or a soft
        /// login; only when all three are absent does the static ClientSession.BranchLoggedInState
        /// decide.
        /// </summary>
        public bool IsDeepLinkUserLoggedIn()
        {
            if (string.IsNullOrEmpty(_clientSession?.AppCookies?.FirstName)
                && !(_clientSession?.IsLoggedIn ?? false)
                && !_clientSession.IsSoftLoggedIn)
            {
                return ClientSession.BranchLoggedInState;
            }

            return true;
        }

        /// <summary>
        /// Push-open tracking is piggybacked on the first analytics message that arrives after a
        /// session exists.
        /// </summary>
        private void AnalyticsMessageReceived(AnalyticsMessage obj)
        {
            if (_clientSession.CurrentSession != null
                && !HasPushBeenTracked)
            {
                // Tracking needs "push_attributes" in the launching intent; HasPushBeenTracked
                // then stops it from being sent again by this activity.
                var intentBundle = Intent?.Extras;
                if (intentBundle != null
                    && intentBundle.ContainsKey("push_attributes"))
                {
                    TrackPushClicked(intentBundle);
                    HasPushBeenTracked = true;
                }
            }

            // Message types other than these two are ignored.
            switch (obj.MessageType)
            {
                case AnalyticsMessageType.TrackScreenName:
                    _analyticsService.TrackScreenName(obj.ScreenClass, obj.ScreenName, obj.Attributes);
                    break;

                case AnalyticsMessageType.TrackUserProperty:
                    _analyticsService.SetFirebaseUserProperty(obj.UserPropertyKey, obj.UserPropertyValue);
                    break;
            }
        }

        /// <summary>
        /// Drawer and bag badge updates touch views, so they are posted to the UI thread.
        /// </summary>
        private void FeaturesChangedMessageReceived(FeaturesChangedMessage obj)
        {
            RunOnUiThread(() =>
            {
                DrawerController.UpdateNavigationDrawer();
                SetUpBagBadgeBasedOnActiveFeatures();
            });
        }

        /// <summary>
        /// The review request is not awaited; IsInitiatedByUser is passed through unchanged.
        /// </summary>
        public void RateAppMessageReceived(RateAppMessage message)
        {
            _appReviewService.RequestReviewAsync(message.IsInitiatedByUser).FireAndForget();
        }

        /// <summary>
        /// The toolbar home button opens the drawer while the hamburger indicator is shown, and
        /// acts as back when it shows an arrow.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    if (DrawerController.DrawerIndicatorEnabled)
                    {
                        DrawerController.OpenDrawer();
                    }
                    else
                    {
                        OnBackPressed();
                    }
                    break;
            }

            // Base handling still runs after the home case, and for every other item.
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Sets the drawer indicator for the fragment now showing: enabled (hamburger) on a root
        /// page, disabled (back arrow) on a deeper page.
        /// </summary>
        private void UpdateNavigationStatus(BaseFragment currentVisibleFragment)
        {
            // The categories and collections fragments are left out of toolbar and mega-nav
            // synchronisation here.
            if (!(currentVisibleFragment is NMLCategoriesFragment)
                && !(currentVisibleFragment is NMLCollectionsFragment))
            {
                currentVisibleFragment?.SynchroniseToolbarAndMegaNav();
            }

            bool drawerIndicatorEnabled;
            // With nothing on the activity's own back stack, the tab's fragment decides; a null
            // fragment or a root page enables the indicator and clears the bottom bar selection.
            if (SupportFragmentManager?.BackStackEntryCount == 0)
            {
                if (_activeFragmentNavigationController?.CurrentVisibleFragment != null
                    && currentVisibleFragment != null
                    && !currentVisibleFragment.IsRootPage)
                {
                    drawerIndicatorEnabled = false;
                }
                else
                {
                    drawerIndicatorEnabled = true;
                    _navigationBarFragment?.ClearSelection();
                }
            }
            else
            {
                // With full-screen fragments stacked, a null fragment counts as not root, and the
                // fragment is told it is visible again.
                drawerIndicatorEnabled = currentVisibleFragment?.IsRootPage ?? false;
                currentVisibleFragment?.OnVisible();
            }

            if (DrawerController != null)
            {
                DrawerController.DrawerIndicatorEnabled = drawerIndicatorEnabled;
            }
        }

        /// <summary>
        /// Back goes to a fragment on the activity's own back stack first, then steps back in the
        /// active tab's stack; at the tab's root the app closes.
        /// </summary>
        public override void OnBackPressed()
        {
            if (SupportFragmentManager.BackStackEntryCount > 0)
            {
                HandleOnBackPressedWithActivity();
            }
            else if (_activeFragmentNavigationController?.ChildFragmentManager.BackStackEntryCount > 0)
            {
                _activeFragmentNavigationController.NavigateBack(false);
            }
            else
            {
                base.OnBackPressed();
            }
        }

        /// <summary>
        /// Handles back for the full-screen layer, then refreshes whatever is showing underneath.
        /// </summary>
        void HandleOnBackPressedWithActivity()
        {
            // The last non-null fragment in the manager is treated as the top one; with none, back
            // does nothing.
            var fragment = SupportFragmentManager.Fragments.LastOrDefault(f => f != null);

            if (fragment == null)
            {
                return;
            }

            // Braritra fragments are popped as a group, and a web view with history steps back in
            // its history, before the fragment back stack is used.
            if (fragment is Fragments.BrariTra.ExperianFragment || fragment is Fragments.BrariTra.CardFragment)
            {
                PopBraritraFragments();
            }
            else if (fragment is TelmeZo.Services.Interfaces.IWebView webFragment && 
                     webFragment.HasHistoricNav())
            {
                webFragment.NavigateBack();
            }

            else if (fragment is ImageZoomFragment imageZoomFragment)
            {
                // Image zoom handles its own back; when it returns to a previous zoom view the UI
                // refresh below is skipped.
                imageZoomFragment.OnBackPressed();
                // Updating the UI is not done in the fragment when going back from single image zoom. because we have another 
                // Zoom views after this
                if (imageZoomFragment.PreviousFragment != null) return;
            }
            else
            {
                // In Android new version may return different result than expected of onBackButtonPress() and FragmentManager.BackStackEntryCount is zero after the press.
                // This function explicitly makes the transactions to be committed immediately on main thread and returns after it is done.
                SupportFragmentManager.PopBackStackImmediate();
            }

            // Once the full-screen stack is empty, the active tab's fragment is visible again and
            // needs its toolbar, drawer and navigation state restored.
            if (SupportFragmentManager.BackStackEntryCount == 0)
            {
                if (_activeFragmentNavigationController.CurrentVisibleFragment is BaseFragment currentVisibleFragment)
                {
                    // The cog and order-tracking icons are hidden only when the visible fragment
                    // is MyAccountWebFragment.
                    var showOrderStatus = currentVisibleFragment is not MyAccountWebFragment;
                    currentVisibleFragment.SynchroniseToolbarAndMegaNav();
                    UpdateNavigationStatus(currentVisibleFragment);
                    _navigationBarFragment?.ClearSelection();
                    _toolbarController.UpdateCogVisibility(showOrderStatus);
                    _toolbarController.UpdateOrderTrackingVisibility(showOrderStatus);
                }
                else if (_activeFragmentNavigationController.CurrentVisibleFragment is Fragments.LingeriePass.LingeriePassRecommendationFragment fragment1)
                {
                    fragment1.OnResume();
                }
                else if (_activeFragmentNavigationController.CurrentVisibleFragment is AlmeTix.Android.LingeriePass.LingeriePassOptionsFragment fragment2)
                {
                    fragment2.OnResume();
                }

                // Controllers that implement IPersisted are not sent ViewWillAppear.
                if (_activeFragmentNavigationController is not IPersisted)
                {
                    _activeFragmentNavigationController.ViewWillAppear();
                }
            }
            else
            {
                // A full-screen fragment is still showing, so the drawer state follows it; a
                // fragment that is not a BaseFragment passes null.
                UpdateNavigationStatus(fragment as BaseFragment);
            }
        }

        /// <summary>
        /// Callers get the active tab's child manager, not the activity's SupportFragmentManager
        /// used for full-screen pages.
        /// </summary>
        public FragmentManager GetActiveTabFragmentManager()
        {
            return _activeFragmentNavigationController.ChildFragmentManager;
        }

        /// <summary>
        /// Request code 122 resumes a queued web view download; every other code goes to the
        /// barcode scanner fragment if one exists.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            if (requestCode == 122)
            {
                // The download is enqueued only if the first result was granted and a request is
                // waiting.
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted && PendingWebViewRequest != null)
                {
                    var downloadManager = (DownloadManager)GetSystemService(DownloadService);
                    downloadManager.Enqueue(PendingWebViewRequest);
                }
            }
            else
            {
                // Only the first grant result is passed on, together with the request code.
                if (grantResults.Length != 0 && _barcodeScannerFragment != null)
                    _barcodeScannerFragment.PermissionChanged(grantResults[0] == Permission.Granted, requestCode);
            }
        }

        /// <summary>
        /// Publishes the sign-in flow with a relative target URL and marks the user as an existing
        /// customer, only when the BrariTra feature is on.
        /// </summary>
        private void SignIntoBrariTra()
        {
            if (_featureService.IsFeatureActive("BrariTra"))
            {
                var message = new InitiateBrariTraMessage()
                {
                    TargetURL = "secure/account/myaccount/braritra/signin",
                    ExistingNPCustomer = true
                };
                MessengerHub.PublishAsync(message);
            }
        }

        /// <summary>
        /// Any count above zero shows the selected icon; zero or a negative count shows the
        /// unselected one. The tag and translated content description change with it.
        /// </summary>
        public void SetFavouriteIcon(int shoppingListItemsCount)
        {
            if (_featureService.IsAnyFavouritesFeatureActive())
            {
                try
                {
                    var imageToSet = Resource.Drawable.ic_favourites_unselected;
                    if (shoppingListItemsCount > 0)
                    {
                        imageToSet = Resource.Drawable.ic_favourites_selected;
                        FavouritesImageButton.Tag = "HasFavourites";
                        FavouritesImageButton.ContentDescription = _translationProvider.Translate("Favourites")
                                                                   + " - " + _translationProvider.Translate("Has Favourites");
                    }
                    else
                    {
                        FavouritesImageButton.Tag = "HasNoFavourites";
                        FavouritesImageButton.ContentDescription = _translationProvider.Translate("Favourites")
                                                                   + " - " + _translationProvider.Translate("Has No Favourites");
                    }

                    FavouritesImageButton.SetImageResource(imageToSet);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    LoggingProvider.TrackEvent("StartPhoneActivity", ex.Message, null, "SetFavouriteIcon");
                }
            }
        }

        /// <summary>
        /// The button is disabled on tap so repeated taps cannot publish several favourites
        /// messages; it is not re-enabled here.
        /// </summary>
        protected void FavouritesImageButton_Click(object sender, EventArgs e)
        {
            FavouritesImageButton.Enabled = false;
            var favouritesMessage = new FavouritesMessage();
            MessengerHub.PublishAsync(favouritesMessage);
            _analyticsService.SendEventToFirebase("header", "nav_quicklink_name", "favourites");
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // A completed settings or country selection flow restarts the app from the splash
            // screen. Canceled leaves the current screen as it is.
            if (requestCode == SettingsActivity.RequestCode &&
                resultCode != Result.Canceled)
            {
                Finish();
                StartActivity(new Intent(global::Android.App.Application.Context, typeof(SplashActivity)));
            }

            if (requestCode == CountrySelectActivity.RequestCode &&
                resultCode != Result.Canceled)
            {
                Finish();
                StartActivity(new Intent(global::Android.App.Application.Context, typeof(SplashActivity)));
                // Only the country change gets the fade transition into the splash screen.
                OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// Full-screen pages go into the activity's placeholder and return the transaction's commit
        /// id; tab pages go into a tab controller and return 0.
        /// </summary>
        public override int Navigate(Fragment fragment, bool addToBackStack = false,
                                     bool drawerIndicatorEnabled = false, string tag = null,
                                     bool fullScreen = false, ValvaVexTab targetTab = ValvaVexTab.None,
                                     bool userActivityToolbar = true, View transitioningView = null)
        {
            // Breaks into an attached debugger when called off the main thread; without a debugger
            // it carries on.
            if (!MainThread.IsMainThread)
            {
                // Navigating to another "tab" should always be on the main/UI thread
                Debugger.Break();
            }

            if (fullScreen)
            {
                // Pads the full-screen container by the toolbar height so the page sits below the
                // toolbar, or by nothing when userActivityToolbar is false.
                RunOnUiThread(() => _fullScreenContainer.SetPadding(0, userActivityToolbar ? _toolbarController.Toolbar.LayoutParameters.Height : 0, 0, 0));
                var transaction = SupportFragmentManager.BeginTransaction();

                const int placeholderResourceId = Resource.Id.fullscreen_fragment_placeholder;

                if (fragment is BaseFragment pageFragment)
                {
                    // The enter and exit animations come from the fragment itself. The pop
                    // animations are 0, so going back does not animate. They are set before the
                    // replace, since they apply only to the operations added after them.
                    transaction.SetCustomAnimations(pageFragment.AnimationResource, 0, 0, pageFragment.ExitAnimationResource);
                }

                transaction.Replace(placeholderResourceId, fragment, tag);

                if (addToBackStack)
                {
                    // The tag is also the back stack entry name.
                    transaction.AddToBackStack(tag);
                }

                DrawerController.DrawerIndicatorEnabled = drawerIndicatorEnabled;
                // CommitAllowingStateLoss lets the commit go through even after the activity state
                // has been saved.
                return transaction.CommitAllowingStateLoss();
            }

            // Tab navigation first updates the ad tray for the incoming fragment.
            ToggleAdTrayVisibility(fragment);

            // A different target tab gets the fragment pushed onto that tab's own stack before the
            // tab is switched; if no controller exists for that tab, nothing is pushed.
            if (targetTab != ValvaVexTab.None && targetTab != _activeFragmentNavigationController.TabType)
            {
                var tabFragmentNavigationController = _fragmentNavigationControllers.Find(fnc => fnc.TabType == targetTab);

                if (tabFragmentNavigationController != null)
                {
                    tabFragmentNavigationController.NavigateToFragment(fragment, addToBackStack, tag, transitioningView);
                    SwitchTab(targetTab);
                }
            }
            else
            {
                _activeFragmentNavigationController.NavigateToFragment(fragment, addToBackStack, tag, transitioningView);
            }

            // The toolbar and drawer indicator are updated even when no fragment was pushed.
            SynchroniseToolbarAndMegaNavForCurrentVisibleFragment();
            DrawerController.DrawerIndicatorEnabled = drawerIndicatorEnabled;

            return 0;
        }

        /// <summary>
        /// Relies on the controller list being in the same order as the bottom navigation menu,
        /// since the list index selects the menu item.
        /// </summary>
        public void SwitchTab(ValvaVexTab targetTab)
        {
            var tabIndex = _fragmentNavigationControllers.FindIndex(fnc => fnc.TabType == targetTab);
            _bottomNavigationView.SelectedItemId = _bottomNavigationView.Menu.GetItem(tabIndex).ItemId;
        }
        #endregion
    }
}
