/*
 * Turns the phone start screen's navigation input into fragment transactions or new activities:
 * drawer open events, drawer menu selections, messenger-hub messages and activity results. Most
 * message handlers build a fragment and pass it to Navigate. Navigate either replaces the main
 * fragment frame or overlays the full-screen frame, and keeps the current full-screen fragment's
 * tag in fullScreenFragmentTag so that a later normal navigation can remove that overlay. Most
 * view work is moved onto the UI thread with RunOnUiThread. Settings is opened with request code
 * 113, and a non-cancelled result restarts the app through SplashActivity.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Next.Droid.Adapters.Favourites.Phone;
using Next.Droid.Fragments;
using Next.Droid.Dialogs.Favourites;
using Next.Droid.Fragments.BarcodeScanner;
using Next.Droid.Fragments.Common;
using Next.Droid.Fragments.Favourites.Phone;
using Next.Droid.Fragments.KeywordSearch;
using Next.Droid.Fragments.SearchResults;
using Next.Droid.Fragments.Web;
using TelmeZo.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using AlmeTix.Android.Views.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.BloomreachPixel;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.Favourites;
using AlmeTix.Shared.Messages.International;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Order;
using static Android.OS.Build;

namespace Next.Droid.Activities.Start
{
    public partial class StartPhoneActivity : StartBaseActivity, IToolbarUIController, View.IOnClickListener
    {
        #region Drawer Event Handlers
        protected void DrawerListView_OnDrawerOpened(object sender, AndroidX.DrawerLayout.Widget.DrawerLayout.DrawerOpenedEventArgs e)
        {
            // The pixel event names which drawer opened: the right drawer reports as the shopping
            // bag, and any other drawer as the navigation drawer.
            var target = "navigationdrawer";
            if (e.DrawerView.Id == Resource.Id.right_drawer)
            {
                target = "shoppingbag";
            }

            // The search term is empty because this records a user action, not a search.
            var pixelEventData = new PixelTrackData(
                PixelTrackType.UserAction,
                true,
                String.Empty,
                target);
            AnalyticsService.PixelSearchTrack(pixelEventData);
        }

        protected void DrawerListView_OnMenuItemSelected(NavigationDrawerMenuItem menuItem)
        {
            // The spinner view is inflated once, on first use, and the same instance is reused on
            // later MyAccount selections.
            if (nextLoadingSpinner == null)
            {
                nextLoadingSpinner = LayoutInflater.Inflate(Resource.Layout.next_loading_spinner, null);

            }
            // Drawers close and the bottom navigation selection is cleared before any item runs,
            // so every branch, including the default, starts from a closed drawer.
            drawerLayout.CloseDrawers();
            navigationBarFragment?.ClearSelection();
            switch (menuItem.Id)
            {

                case NavigationDrawerMenuItem.ItemId.MyAccount:
                    // The spinner goes into the overlay while the account page loads; the
                    // MyAccount message is handled by MyAccountMessageReceived, which loads the
                    // page asynchronously.
                    overlayLayout.AddView(nextLoadingSpinner);
                    MessengerHub.PublishAsync(new MyAccountMessage(MyAccountMessageInstruction.Open));
                    AnalyticsService.SendEventToFirebase("header", "nav_quicklink_name", "my account");
                    break;

                case NavigationDrawerMenuItem.ItemId.Shop:
                    // After a deep link, the home page may never have been created, so it is
                    // rebuilt only when no fragment tagged HomeFragment (compared ignoring case)
                    // exists, and the flag is then cleared.
                    if (deepLinkUsed)
                    {
                        if (!SupportFragmentManager.Fragments.Any(x => "HomeFragment".Equals(x.Tag, StringComparison.OrdinalIgnoreCase)))
                        {
                            RefreshHomepage();
                            deepLinkUsed = false;
                        }
                    }
                    // Popping with a null name and the Inclusive flag empties the whole back
                    // stack, which returns the user to the root screen.
                    this.SupportFragmentManager.PopBackStack(null, (int)PopBackStackFlags.Inclusive);
                    DrawerToggle.DrawerIndicatorEnabled = true;
                    break;

                case NavigationDrawerMenuItem.ItemId.PushNotifications:
                    MessengerHub.PublishAsync(new OnboardingMessage());
                    AnalyticsService.SendEventToFirebase("settings", "popover_links", "Enable Push Notifications");
                    break;

                case NavigationDrawerMenuItem.ItemId.Favourites:
                    MessengerHub.PublishAsync(new FavouritesMessage());
                    AnalyticsService.SendEventToFirebase("header", "nav_quicklink_name", "favourites");

                    break;

                case NavigationDrawerMenuItem.ItemId.BarcodeScanner:
                    MessengerHub.PublishAsync(new BarcodeScannerMessage());
                    AnalyticsService.SendEventToFirebase("settings", "popover_links", "Barcode Scanner");
                    break;

                case NavigationDrawerMenuItem.ItemId.StoreLocator:
                    // The timer is started here, before the message is published, so that the
                    // measured time covers the whole trip to the store locator.
                    _loggingProvider.StartTimerAction("Timer.Settings.SettingsToStoreLocator.FullyLoaded");
                    MessengerHub.PublishAsync(new StoreLocatorMessage());
                    break;

                case NavigationDrawerMenuItem.ItemId.HelpContactUs:
                    MessengerHub.PublishAsync(new HelpMessage("contact-us"));
                    AnalyticsService.SendEventToFirebase("settings", "popover_links", "Contact Us");
                    break;

                case NavigationDrawerMenuItem.ItemId.HelpFaq:
                    MessengerHub.PublishAsync(new HelpMessage("faq"));
                    AnalyticsService.SendEventToFirebase("settings", "popover_links", "FAQ");
                    break;

                case NavigationDrawerMenuItem.ItemId.Help:
                    // The empty string passed here is an argument to the message; no help page is
                    // named.
                    MessengerHub.PublishAsync(new ZendeskHelpPageSelectedMessage(""));
                    AnalyticsService.SendEventToFirebase("settings", "popover_links", "Help");
                    break;

                case NavigationDrawerMenuItem.ItemId.HelpSecurityAndPrivacyPolicy:
                    MessengerHub.PublishAsync(new HelpMessage("cookies-and-privacy-policy"));
                    AnalyticsService.SendEventToFirebase("settings", "popover_links", "Privacy Policy");
                    break;

                case NavigationDrawerMenuItem.ItemId.HelpTermsAndConditions:
                    MessengerHub.PublishAsync(new HelpMessage("terms-and-conditions"));
                    AnalyticsService.SendEventToFirebase("settings", "popover_links", "Terms & Conditions");
                    break;

                case NavigationDrawerMenuItem.ItemId.AppSettings:
                    _loggingProvider.StartTimerAction("Timer.Settings.HomepageToAppSettings.FullyLoaded");
                    AnalyticsService.SendEventToFirebase("settings", "popover_links", "App Settings");
                    // Request code 113 is matched in OnActivityResult, where a non-cancelled
                    // result restarts the app.
                    StartActivityForResult(new Intent(this, typeof(SettingsActivity)), 113);
                    break;

                case NavigationDrawerMenuItem.ItemId.RateThisApp:
                    try
                    {
                        // The market scheme opens the store app directly; when no installed
                        // activity can handle it, StartActivity throws ActivityNotFoundException
                        // and the catch below opens the same listing on the web.
                        StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse($"market://details?id={_valueProvider.PlayStoreId}&hl=en")));
                    }
                    catch (ActivityNotFoundException)
                    {
                        StartActivity(new Intent(Intent.ActionView,
                            Android.Net.Uri.Parse($"https://play.google.com/store/apps/details?id={_valueProvider.PlayStoreId}&hl=en")));
                    }
                    // Analytics is sent after either launch path succeeds; if the web fallback
                    // also throws, this line is not reached.
                    AnalyticsService.SendEventToFirebase("settings", "popover_links", "Rate This App");
                    break;
                case NavigationDrawerMenuItem.ItemId.CountryRegion:
                    MessengerHub.PublishAsync(new SelectedCountryInfoMessage());
                    AnalyticsService.SendEventToFirebase("header", "country_select_open", "open");
                    break;

                case NavigationDrawerMenuItem.ItemId.OrderTracking:
                    MessengerHub.PublishAsync(new OrderTrackingMessage());
                    AnalyticsService.SendEventToFirebase("header", "nav_quicklink_name", "order tracking");
                    break;

                default:
                    Toast.MakeText(this, string.Concat("TODO: Handle '", menuItem.Text, "' click"), ToastLength.Short).Show();
                    break;
            }
        }

        #endregion
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // 113 is the request code used for SettingsActivity in this file; any result except
            // Canceled finishes this activity and starts SplashActivity, which restarts the app.
            if (requestCode == 113 && resultCode != Result.Canceled)
            {
                Finish();
                StartActivity(new Intent(Android.App.Application.Context, typeof(SplashActivity)));
            }

            // For request 117 a non-cancelled result restarts the same way, with a fade
            // transition, and a cancelled result only re-initialises the image library for this
            // activity.
            if (requestCode == 117)
            {
                if (resultCode != Result.Canceled)
                {
                    Finish();
                    StartActivity(new Intent(Android.App.Application.Context, typeof(SplashActivity)));
                    OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
                }
                else
                {
                    Android.Glide.Forms.Init(this, null);
                }
            }

            // The base call runs for every request code, including those that already triggered
            // Finish above.
            base.OnActivityResult(requestCode, resultCode, data);
        }

        #region FragmentNavigateInterfaceImplementations

        /// <summary>
        /// Returns the value of CommitAllowingStateLoss, which is the back-stack entry id when
        /// addToBackStack is true and negative otherwise. It returns 0 when the fragment is already
        /// added or when the activity is finishing or destroyed, so callers such as the barcode
        /// handler can tell whether a transaction was committed.
        /// </summary>
        public override int Navigate(AndroidX.Fragment.App.Fragment fragment, bool addToBackStack = false, bool drawerIndicatorEnabled = false, string tag = null, bool fullScreen = false, ValvaVexTab tab = ValvaVexTab.None, bool userActivityToolbar = true, View transitioningView = null)
        {
            // The drawer indicator is posted to the UI thread before the IsAdded check, so it
            // changes even when no transaction is made.
            if (DrawerToggle != null)
            {
                RunOnUiThread(() =>
                {
                    DrawerToggle.DrawerIndicatorEnabled = drawerIndicatorEnabled;
                    if (fragment is BaseFragment)
                    {
                        ((BaseFragment)fragment).DrawerIndicatorEnabled = drawerIndicatorEnabled;
                    }
                });
            }

            AndroidX.Fragment.App.FragmentTransaction trans = null;

            // Without a caller tag, a new GUID string is used, which gives every navigation a
            // distinct tag for Add, Replace and the back-stack entry name.
            if (string.IsNullOrEmpty(tag))
            {
                tag = Guid.NewGuid().ToString();
            }

            // An already added fragment is not navigated to again; this guards against adding the
            // same instance twice.
            if (!fragment.IsAdded)
            {
                trans = SupportFragmentManager.BeginTransaction();
                trans.SetReorderingAllowed(true);
                trans.Add(fragment, tag);
            }
            else
            {
                return 0;
            }

            // adding a non fullscreenfragment
            if (!fullScreen)
            {
                // The ad tray is hidden for every normal navigation except to the home fragment,
                // where it stays visible.
                if (AdTrayFragment != null && !(fragment is Fragments.Home.HomeFragment))
                {
                    trans.Hide(AdTrayFragment);
                }

                // This block is skipped only when the recorded tag is the empty string. The last
                // BaseFragment or BaseWebFragment in the manager may update the tag if it is full
                // screen, and whatever fragment holds that tag is then removed in this same
                // transaction, closing the overlay behind the new page.
                if (!string.Empty.Equals(fullScreenFragmentTag))
                {
                    var topOfTheStack = SupportFragmentManager.Fragments.LastOrDefault(f => f is BaseFragment || f is BaseWebFragment);
                    if (topOfTheStack is BaseFragment)
                    {
                        var baseFragment = (BaseFragment)topOfTheStack;
                        if (baseFragment.IsFullScreen)
                        {
                            fullScreenFragmentTag = baseFragment.Tag;
                        }
                    }
                    else if (topOfTheStack is BaseWebFragment)
                    {
                        var webFragment = (BaseWebFragment)topOfTheStack;
                        if (webFragment.IsFullScreen)
                        {
                            fullScreenFragmentTag = webFragment.Tag;
                        }
                    }

                    var fullScreenFragment = SupportFragmentManager.FindFragmentByTag(fullScreenFragmentTag);
                    if (fullScreenFragment != null)
                    {
                        trans.Remove(fullScreenFragment);
                    }
                }

                BaseFragment appFragment = fragment as BaseFragment;
                if (appFragment != null)
                {
                    // The arguments are enter, exit, pop enter and pop exit: the fragment's own
                    // enter animation plays on entry and its exit animation on pop, and 0 means no
                    // animation.
                    trans.SetCustomAnimations(appFragment.AnimationResource, 0, 0, appFragment.ExitAnimationResource);
                }
                else
                {
                    trans.SetCustomAnimations(0, 0, 0, 0);
                }

                if (transitioningView != null)
                {
                    // Shared-element transitions need reordering allowed; the transitioning view
                    // is paired with the view carrying the same transition name in the incoming
                    // fragment.
                    trans.SetReorderingAllowed(true);
                    trans.AddSharedElement(transitioningView, "formsContainer_imageHolder");
                }
                // Replace swaps out whatever occupies the main frame, so only one normal fragment
                // is shown there at a time.
                trans.Replace(Resource.Id.mainFragmentFrame, fragment, tag);

                var title = string.Empty;

                if (appFragment != null)
                {
                    title = appFragment.Title;
                }
                else
                {
                    // Fragments outside BaseFragment are asked by reflection for a string Title
                    // property; an empty or null title leaves the toolbar title as it was.
                    title = GetFragmentTitle(fragment);
                }

                if (!string.IsNullOrEmpty(title))
                {
                    this.Toolbar.Title = title;
                }
            }
            else//It is a fullscreen fragment, Overlay it above the main fragment frame
            {
                BaseFragment appFragment = fragment as BaseFragment;
                if (appFragment != null)
                {
                    trans.SetCustomAnimations(appFragment.AnimationResource, 0, 0, appFragment.ExitAnimationResource);

                    // The flag is what the normal-navigation branch checks later to find and
                    // remove this overlay.
                    appFragment.IsFullScreen = true;
                }

                // The tag is recorded even for fragments that are not BaseFragment, so any
                // full-screen fragment can be removed by the next normal navigation.
                fullScreenFragmentTag = tag;

                trans.Replace(Resource.Id.fullscreenOverlayFragmentFrame, fragment, tag);

                var title = GetFragmentTitle(fragment);

                if (!string.IsNullOrEmpty(title))
                {
                    this.Toolbar.Title = title;
                }
            }

            // When the transaction is added to the back stack, the entry is named with the tag;
            // PopBraritraFragments relies on these names to find entries.
            if (addToBackStack)
                trans.AddToBackStack(tag);
            if (!IsFinishing)
            {
                // IsDestroyed exists only from API 17, so older devices commit after checking
                // IsFinishing alone.
                if ((int)Android.OS.Build.VERSION.SdkInt >= 17)
                {
                    if (!IsDestroyed)
                    {
                        return trans.CommitAllowingStateLoss();
                    }
                }
                else
                {
                    return trans.CommitAllowingStateLoss();
                }
            }
            return 0;
        }
        /// <summary>
        /// Walks the back stack from top to bottom and pops each entry named with one of the four
        /// Braritra fragment tags, together with everything above it, because the pop is inclusive
        /// and by entry id.
        /// </summary>
        public void PopBraritraFragments()
        {
            RunOnUiThread(() =>
            {
                for (int i = SupportFragmentManager.BackStackEntryCount - 1; i >= 0; i--)
                {
                    var entry = SupportFragmentManager.GetBackStackEntryAt(i);
                    if (entry != null)
                    {
                        if ((entry.Name == "BraritraPinFragment") || (entry.Name == "BraritraCardFragment") || (entry.Name == "BraritraWebViewFragment") || (entry.Name == "BraritraExperianFragment"))
                        {
                            SupportFragmentManager.PopBackStack(entry.Id, (int)PopBackStackFlags.Inclusive);
                        }
                    }
                }
            });
        }
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            // The last fragment in the manager is taken as the top one for the search-results
            // check that follows.
            var fragment = SupportFragmentManager.Fragments.LastOrDefault();
            /////////////////////////////
            /// with search results screen, maybe foldable mobile, 
            /// card (because when data change orientation, ui display is different)'s layout is not refresh
            /// problem: image will show empty place hold on search result page
            /// it will work with oritation change, just becase data is same, image is not refresh
            /// to make image refresh, need to hide card and show it back
            /// add 'SetSearchResultBackStackVisibitly', hide show is working
            if (!_searchResultOrientationChanged)
            {
                // When the top fragment is neither search-results type, any search results view
                // beneath it is hidden here and shown again on the next pass through the flag
                // toggle.
                if (!(fragment is SearchResultsPhoneFragment) && !(fragment is SearchResultsPhoneFragmentV2))
                {
                    // Hidden here and shown again later so that the result cards redraw their
                    // images after rotation.
                    SetSearchResultBackStackVisibitly(ViewStates.Gone);
                }
            }
            /////////////////////////////
            base.OnConfigurationChanged(newConfig);
            // Re-syncing the toggle after the base call keeps the hamburger or back icon matching
            // the drawer state in the new configuration.
            DrawerToggle.SyncState();
            var fragments = SupportFragmentManager.Fragments.Where(f => f != null && f is BaseFragment);
            foreach (BaseFragment fragment2 in fragments)
            {
                // Detaching and then re-attaching a fragment destroys and rebuilds its view, so it
                // is laid out again for the new orientation.
                if (fragment2.ShouldReattachOnRotate)
                {
                    // ProductPage is rebuilt only while visible, and StoreLocator and
                    // ProductDescription are never rebuilt here, which keeps their state across
                    // the change.
                    if (fragment2.Tag != "ProductPage" || fragment2.IsVisible)
                    {
                        if ((fragment2.Tag != "StoreLocator") && (fragment2.Tag != "ProductDescription"))
                        {
                            AndroidX.Fragment.App.FragmentTransaction trans = SupportFragmentManager.BeginTransaction();
                            trans.Detach(fragment2);
                            trans.CommitAllowingStateLoss();
                            // Running pending transactions makes the detach finish before the
                            // attach is queued; otherwise both could be merged and the view would
                            // not be rebuilt.
                            SupportFragmentManager.ExecutePendingTransactions();
                            AndroidX.Fragment.App.FragmentTransaction trans2 = SupportFragmentManager.BeginTransaction();
                            trans2.Attach(fragment2);
                            trans2.CommitAllowingStateLoss();

                            if (fragment2 != null)
                                fragment2.OnConfigurationChanged(newConfig);
                        }
                    }
                }
            }
            // Landscape allows up to 20 ems of toolbar title width and portrait 11, so a long
            // title is cut shorter in portrait.
            if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                ToolbarTitleText.SetMaxEms(20);
            }
            else
            {
                ToolbarTitleText.SetMaxEms(11);
            }

            // A drawer that was opening during the change is closed rather than left half open.
            if (drawerOpening)
            {
                RunOnUiThread(() =>
                {
                    drawerLayout.CloseDrawers();
                });
            }
        }
        #region search results
        /// <summary>
        /// The flag flips only when the search results view is found and changed. For example, with
        /// the flag false, a rotation hides the view and sets the flag to true, so the next
        /// configuration change skips the hide step.
        /// </summary>
        private void SetSearchResultBackStackVisibitly(ViewStates state)
        {
            RunOnUiThread(() =>
            {
                // The cast assumes that the fragment tagged SearchResultsFragment derives from
                // SearchResultsBaseFragment; a missing fragment or a fragment without a view
                // leaves both the view and the flag unchanged.
                var searchResultsFragment = (SearchResultsBaseFragment)SupportFragmentManager.FindFragmentByTag("SearchResultsFragment");

                if (searchResultsFragment != null && searchResultsFragment.View != null)
                {
                    searchResultsFragment.View.Visibility = state;
                    _searchResultOrientationChanged = !_searchResultOrientationChanged;
                }
            });
        }
        #endregion
        /// <summary>
        /// Reads a public string property named Title by reflection; returns null if the fragment
        /// is null, has no such property, or the value is null.
        /// </summary>
        private string GetFragmentTitle(AndroidX.Fragment.App.Fragment fragment)
        {
            return fragment?.GetType().GetProperty("Title", typeof(string))?.GetValue(fragment) as string;
        }

        protected void OpenSettingsPageMessageReceived(OpenSettingsPageMessage message)
        {
            RunOnUiThread(() =>
            {
                // Uses the same request code 113 as the drawer's App Settings item, so a
                // non-cancelled result restarts the app the same way.
                StartActivityForResult(new Intent(this, typeof(SettingsActivity)), 113);
            });
        }

        protected void DisplayAlertMessageReceived(DisplayAlertMessage message)
        {
            RunOnUiThread(() =>
            {
                // A new dialog is built for each message, and the field keeps only the latest one.
                FavouritesAlertDialog = new FavouritesAlertViewDialog(this, message.AlertType);
                FavouritesAlertDialog.Show();
            });
        }


        #endregion
        protected void ShoppingListUpdatedMessageReceived(ShoppingListUpdatedMessage message)
        {
            RunOnUiThread(() =>
            {
                // The stored count, the toolbar icon and the drawer entry are all refreshed from
                // the same message value, so they stay in step.
                ShoppingListCount = message.ShoppingListItemsCount;
                SetFavouriteIcon(message.ShoppingListItemsCount);
                UpdateFavouritesIconDrawerNavigation();
            });
        }
        protected void FavouritesMessageReceived(FavouritesMessage message)
        {
            RunOnUiThread(() =>
            {
                // Any account fragment is removed first, so favourites do not open on top of it.
                RemoveFragmentFromView("MyAccountFragment");
                navigationBarFragment?.ClearSelection();
                var fragment = new FavouritesPhoneFragment();
                Navigate(fragment, addToBackStack: true, drawerIndicatorEnabled: false, tag: "FavouritesPhoneFragment"
                    , fullScreen: false, tab: ValvaVexTab.None, userActivityToolbar: true);
            });
        }

        protected void BarcodeScannerMessageReceived(BarcodeScannerMessage message)
        {

            RunOnUiThread(() =>
            {
                // The timer starts when the message is handled on the UI thread, before the
                // scanner fragment is built.
                _loggingProvider.StartTimerAction("Timer.Settings.HomepageToBarcode.FullyLoaded");

                navigationBarFragment?.ClearSelection();
                var fragment = new BarcodeScannerFragment();

                // The returned transaction id is kept in BarcodeTransactionId; it is 0 when
                // Navigate committed nothing and negative when no back-stack entry was made.
                BarcodeTransactionId = Navigate(
                    fragment,
                    addToBackStack: true,
                    drawerIndicatorEnabled: false,
                    tag: "BarcodeScannerFragment",
                    fullScreen: fragment.IsFullScreen,
                    tab: ValvaVexTab.None,
                    userActivityToolbar: true);
            });
        }

        protected void BarcodeManualEntryMessageReceived(BarcodeManualEntryMessage message)
        {
            RunOnUiThread(() =>
            {
                navigationBarFragment.ClearSelection();
                var fragment = new BarcodeManualEntryFragment(message.ManualEntryMode);
                Navigate(
                    fragment,
                    addToBackStack: true,
                    drawerIndicatorEnabled: false,
                    tag: "BarcodeManualEntryFragment",
                    fullScreen: fragment.IsFullScreen,
                    tab: ValvaVexTab.None,
                    userActivityToolbar: true);
            });
        }

        protected void BarcodeRecentScansMessageReceived(BarcodeRecentScansMessage message)
        {
            RunOnUiThread(() =>
            {
                navigationBarFragment.ClearSelection();
                var fragment = new BarcodeRecentScansFragment();
                Navigate(
                    fragment,
                    addToBackStack: true,
                    drawerIndicatorEnabled: false,
                    tag: "BarcodeRecentScansFragment",
                    fullScreen: fragment.IsFullScreen,
                    tab: ValvaVexTab.None,
                    userActivityToolbar: true);
            });
        }
        protected void BarcodeProductSelectedMessageReceived(BarcodeProductSelectedMessage message)
        {
            // No navigation happens here: the scanned item number is republished as a product
            // selection, with item-number search and the barcode-scan source, and the handler for
            // that message opens the product.
            var productSelectedMessage = new ProductSelectedMessage(
                categoryName: null,
                itemNumber: message.ItemNumber,
                sourceContext: SourceContextType.BarcodeScanResult,
                searchType: SearchType.ItemNumbers);
            MessengerHub.PublishAsync(productSelectedMessage);
        }
        protected void BarcodeNotFoundMessageReceived(BarcodeNotFoundMessage message)
        {
            RunOnUiThread(() =>
            {
                navigationBarFragment.ClearSelection();
                var fragment = new BarcodeNotFoundFragment();
                Navigate(
                    fragment,
                    addToBackStack: true,
                    drawerIndicatorEnabled: false,
                    tag: "BarcodeNotFoundFragment",
                    fullScreen: fragment.IsFullScreen,
                    tab: ValvaVexTab.None,
                    userActivityToolbar: true);
            });
        }
        protected void CategorySelectionMessageReceived(CategorySelectedMessage message)
        {
            RunOnUiThread(() =>
            {
                // The pixel event is sent only for categories that pass CanUseEpmPlp; in every
                // case the account fragment is then removed and the navigation selection is
                // cleared.
                if (CanUseEpmPlp(message))
                {
                    // This order matches CanUseEpmPlp, so the URL tracked is the one that passed the
                    // check.
                    string url = !string.IsNullOrEmpty(message.Url) ? message.Url : !string.IsNullOrEmpty(message.CanonicalUrl) ? message.CanonicalUrl : message.ApiUrl;
                    AnalyticsService.PixelSearchTrack(new PixelTrackData(PixelTrackType.Navigate, url: url, searchTerm: message.SelectedCategory?.Name));
                }

                RemoveFragmentFromView("MyAccountFragment");
                navigationBarFragment?.ClearSelection();
            });
        }

        /// <summary>
        /// Returns false in sale event mode. Otherwise the first non-empty value among Url,
        /// CanonicalUrl and ApiUrl is checked, and the result is true only if it does not contain
        /// "api/catalogue/" in any letter case. For example, an empty Url with a CanonicalUrl of
        /// "/shop/men" gives true, while a Url containing "API/Catalogue/" gives false even if
        /// CanonicalUrl is fine.
        /// </summary>
        private bool CanUseEpmPlp(CategorySelectedMessage message)
        {
            if (_clientSession.IsSaleEventMode)
            {
                return false;
            }
            const string value = "api/catalogue/";
            if (!string.IsNullOrEmpty(message.Url) && !message.Url.Contains(value, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (string.IsNullOrEmpty(message.Url) && !string.IsNullOrEmpty(message.CanonicalUrl) && !message.CanonicalUrl.Contains(value, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (string.IsNullOrEmpty(message.Url) && string.IsNullOrEmpty(message.CanonicalUrl) && !string.IsNullOrEmpty(message.ApiUrl) && !message.ApiUrl.Contains(value, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }

        protected void KeywordSearchMessageReceived(KeywordSearchMessage message)
        {
            try
            {
                // The fragment instance is created once and reused on later searches; it takes the
                // top fragment's HidePrimaryNavigation setting so it shows the primary navigation
                // the same way.
                keywordSearchVisible = true;
                if (keywordSearchFragment == null)
                {
                    this.keywordSearchFragment = new KeywordSearchPhoneFragment();
                }
                var topFragment = SupportFragmentManager.Fragments.LastOrDefault();
                if (topFragment != null && topFragment is BaseFragment baseTopFragment)
                {
                    keywordSearchFragment.HidePrimaryNavigation = baseTopFragment.HidePrimaryNavigation;
                }

                RunOnUiThread(() =>
                {
                    PrimaryNavFrame.Visibility = ViewStates.Gone;
                    // Nothing is added when a fragment tagged KeywordSearchFragment is already
                    // present, so repeated search taps do not stack overlays.
                    var existingKeywordSearchFragment = this.SupportFragmentManager.FindFragmentByTag("KeywordSearchFragment");
                    if (existingKeywordSearchFragment == null)
                    {
                        navigationBarFragment.ClearSelection();
                        var trans = this.SupportFragmentManager.BeginTransaction();
                        // Any KeywordSearchPhoneFragment found by type, whatever its tag, is
                        // removed in the same transaction before the shared instance is added.
                        var changingFragment = SupportFragmentManager.Fragments.FirstOrDefault(f => f.GetType() == typeof(KeywordSearchPhoneFragment));
                        if (changingFragment != null)
                        {
                            trans.Remove(changingFragment);
                        }
                        trans.Add(Resource.Id.fullscreenOverlayFragmentFrame, keywordSearchFragment, "KeywordSearchFragment");

                        trans.Commit();
                    }
                });

            }
            finally
            {
                // The finally block re-enables the search button even if the setup above throws.
                searchImageButton.Enabled = true;
                searchImageButton.Clickable = true;
            }
        }

        protected void MyAccountMessageReceived(MyAccountMessage message)
        {
            // Open loads the account page in the background; any other instruction is treated as a
            // close and goes back one step.
            if (message.Instruction == MyAccountMessageInstruction.Open)
            {
                LoadMyAccountAsync(message).FireAndForget(callerMemberName: "MyAccountMessageReceived");
            }
            else
            {
                OnBackPressed();
            }
        }
        private void OrderTrackingMessageReceived(OrderTrackingMessage message)
        {
            // Order tracking reuses the account flow, opening the session's order-tracking URL
            // instead of the redirect address.
            LoadMyAccountAsync(new MyAccountMessage(MyAccountMessageInstruction.Open) { TargetUrl = _clientSession.OrderTrackingTargetUrl() }).FireAndForget(callerMemberName: "OrderTrackingMessageReceived");
        }
        private async Task LoadMyAccountAsync(MyAccountMessage message)
        {
            // A null result means the session transfer did not complete successfully; the else
            // branch then shows a translated error alert.
            RedirectData redirectData = await TransferSessionRequest();

            if (redirectData != null)
            {
                Dictionary<string, string> headers = new Dictionary<string, string>();

                foreach (var header in redirectData.Headers)
                {
                    // Set-Cookie is left out. Each other header's values are joined with no
                    // separator, so the values "a" and "b" become "ab", and the result is passed
                    // to the web fragment.
                    if (header.Key != "Set-Cookie")
                    {
                        StringBuilder headerValue = new StringBuilder();
                        foreach (var item in header.Value)
                        {
                            headerValue.Append(item);
                        }
                        headers.Add(header.Key, headerValue.ToString());
                    }
                }

                RunOnUiThread(() =>
                {
                    // Any TargetUrl other than the empty string is opened as it is; only an empty
                    // string falls back to the redirect URI from the transfer.
                    if (message.TargetUrl != string.Empty)
                    {
                        Navigate(new MyAccountWebFragment(message.TargetUrl, headers),
                            tag: "AccountHomeFragment",
                            drawerIndicatorEnabled: false,
                            addToBackStack: true,
                            fullScreen: true);
                    }
                    else
                    {
                        Navigate(new MyAccountWebFragment(redirectData.RedirectUri?.ToString(), headers),
                            tag: "AccountHomeFragment",
                            drawerIndicatorEnabled: false,
                            addToBackStack: true,
                            fullScreen: true);
                    }

                });


                // The event is tagged after the navigation is posted to the UI thread, not after
                // the page has loaded.
                _analyticsService.TagEvent("My Account Accessed");

            }
            else
            {
                RunOnUiThread(() =>
                {
                    TelmeZo.Infrastructure.Alert.Show(_translationProvider.Translate("Error"), _translationProvider.Translate("Apologies, something went wrong. Please try again."));
                });
            }
        }

        private async Task<RedirectData> TransferSessionRequest()
        {
            // The task is started before it is awaited through TaskRunner.RunSafe; its state is
            // then read directly, and Result is returned only if it completed with no fault and no
            // cancellation, otherwise null.
            Task<RedirectData> transferSessionTask = _orderService.TransferSessionToAccount();
            await TaskRunner.RunSafe(transferSessionTask);
            if (transferSessionTask.IsCompleted && !transferSessionTask.IsFaulted && !transferSessionTask.IsCanceled)
            {
                return transferSessionTask.Result;
            }

            return null;
        }
    }
}
