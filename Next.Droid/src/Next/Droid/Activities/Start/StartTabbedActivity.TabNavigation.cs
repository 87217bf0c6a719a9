/*
 * Drives the start activity's bottom tab bar. It responds to tab selection and reselection by
 * showing one fragment navigation controller's viewport, then syncs the toolbar, ad tray and
 * navigation status to the fragment now on top. The field _activeFragmentNavigationController is
 * set on selection and read by most other methods. The one-shot fields _orderTrackingTargetUrl,
 * _pendingAccountPostLoginMessage and _shouldReloadWebview are each handed to the newly shown tab
 * and then cleared. Visual search results, ad tray dismissal, order tracking URLs, tab-bar
 * analytics and opening the lingerie pass tab are handled here too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Views;
using AndroidX.Fragment.App;
using Google.Android.Material.Navigation;
using Next.Droid.Activities;
using Next.Droid.FindSimilar;
using Next.Droid.Fragments;
using Next.Droid.Fragments.Common;
using Next.Droid.Fragments.Home;
using Next.Droid.Fragments.KeywordSearch;
using Next.Droid.Fragments.Web;
using Next.Droid.Platform.Interfaces;
using AlmeTix.Android.LingeriePass;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.FindSimilar;
using AlmeTix.Shared.LingeriePass;
using AlmeTix.Shared.VisualSearch;

namespace Next.Droid.Activities.Start
{
    public partial class StartTabbedActivity
    : StartBaseActivity, View.IOnClickListener, NavigationBarView.IOnItemSelectedListener
    {
        /// <summary>
        /// Products are loaded into the view model before the main-thread hop; only building the
        /// container fragment and navigating to it are posted to the main thread.
        /// </summary>
        private void VisualSearchResultsMessageReceived(VisualSearchResultsMessage message)
        {
            var vm = _serviceProvider.Construct<FindSimilarViewModel>();

            vm.LoadProducts(message.VisualSearchObject);

            _essentials.BeginInvokeOnMainThread(() =>
            {
                var container = _serviceProvider.Construct<FindSimilarContainerFragment>(vm, _fragmentProvider.Value, message.VisualSearchObject.MappedLabel);
                Navigate(container, true, false, "FindSimilarFragment");
            });
        }

        /// <summary>
        /// When the support back stack holds entries, its last added fragment wins. Otherwise the
        /// active controller's fragment is returned, or null when no controller is active yet.
        /// </summary>
        public Fragment GetCurrentVisibleFragment()
        {
            if (SupportFragmentManager.BackStackEntryCount > 0)
            {
                var fragment = SupportFragmentManager.Fragments.LastOrDefault();

                if (fragment != null)
                {
                    return fragment;
                }
            }

            return _activeFragmentNavigationController?.CurrentVisibleFragment;
        }

        /// <summary>
        /// Only the two store-selection views close the drawer; clicks on any other view are
        /// ignored.
        /// </summary>
        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.cdt_store_button || v.Id == Resource.Id.delivery_estimated_store_selector_clickable_block)
            {
                DrawerController.CloseDrawer();
            }
        }

        /// <summary>
        /// The tray is shown only on the home fragment, so a null or any other fragment hides it.
        /// CommitNow applies the change before this method returns.
        /// </summary>
        private void ToggleAdTrayVisibility(Fragment currentFragment)
        {
            if (AdTrayFragment == null)
            {
                return;
            }

            var transaction = SupportFragmentManager.BeginTransaction();

            if (currentFragment is HomeFragment)
            {
                transaction.Show(AdTrayFragment);
            }
            else
            {
                transaction.Hide(AdTrayFragment);
            }

            transaction.CommitNow();
        }

        private void TrayAdDismissed(object source, EventArgs args)
        {
            // The dismissal is recorded on the home view model before ad setup runs again, so that
            // setup can see the tray was dismissed.
            var homeFragment = _activeFragmentNavigationController.CurrentVisibleFragment as HomeFragment;
            if (homeFragment != null)
            {
                homeFragment.ViewModel.DidDismissAdTray = true;
                homeFragment.GoogleAdViewSetup();
            }

            // Unsubscribing first keeps a later dismissal event from running this handler a second
            // time.
            AdTrayFragment.TrayDismissed -= TrayAdDismissed;

            var transaction = SupportFragmentManager.BeginTransaction();
            transaction.Remove(AdTrayFragment);
            transaction.Commit();
        }

        /// <summary>
        /// Returning false before tab-bar init completes rejects the selection.
        /// </summary>
        public bool OnNavigationItemSelected(IMenuItem item)
        {
            if (!TabBarInitComplete)
            {
                return false;
            }

            if (_navigationBarFragment != null)
            {
                UpdateNavigationStatus(_navigationBarFragment);
                _navigationBarFragment.ClearSelection();
            }

            // The outgoing controller is found by its still-visible viewport, so this must run
            // before the next line hides every viewport. First throws if no viewport is visible.
            _fragmentNavigationControllers.First(fnc => fnc.ParentViewPort.Visibility == ViewStates.Visible).ViewWillDisappear();
            _fragmentNavigationControllers.ForEach(fnc => fnc.ParentViewPort.Visibility = ViewStates.Invisible);

            // Find gives null when no controller matches the item, and the next line then
            // dereferences the result.
            _activeFragmentNavigationController = _fragmentNavigationControllers.Find(fnc => fnc.MatchControllerToMenuItem(item));

            _activeFragmentNavigationController.ParentViewPort.Visibility = ViewStates.Visible;
            _activeFragmentNavigationController.ViewWillAppear();

            // A reload requested earlier runs once on the next tab change, then the flag is reset.
            if (_shouldReloadWebview)
            {
                ReloadMyAccount();
                _shouldReloadWebview = false;
            }

            // The as-cast leaves fragment null when the current fragment is not a BaseFragment;
            // the null-conditional call and the later calls receive that null.
            var fragment = _activeFragmentNavigationController.CurrentVisibleFragment as BaseFragment;

            // Handle the missing controller scenario which results in a null current visible fragment
            if (!(_activeFragmentNavigationController.CurrentVisibleFragment is LingeriePassOptionsFragment))
            {
                fragment?.SynchroniseToolbarAndMegaNav();
                ToggleAdTrayVisibility(fragment);
                UpdateNavigationStatus(fragment);
            }

            _toolbarController?.ResetToolbarPosition();

            // The deep-link URL is used only while the credit flag is set. The flag is cleared,
            // but the URL field is kept.
            if (_activeFragmentNavigationController.CurrentVisibleFragment is BaseWebFragment webFragment)
            {
                if (_isTargetUrlMyAccountCredit && !string.IsNullOrEmpty(_deeplinkTargetUrl))
                {
                    webFragment.TargetUrl = _deeplinkTargetUrl;
                    _isTargetUrlMyAccountCredit = false;
                }
            }

            if (_activeFragmentNavigationController.CurrentVisibleFragment is BaseWebFragment fragment2)
            {
                // The order tracking URL is one-shot: it is nulled after being applied, so later
                // tab switches leave the web fragment's target alone.
                if (!string.IsNullOrEmpty(_orderTrackingTargetUrl))
                {
                    fragment2.TargetUrl = _orderTrackingTargetUrl;
                    _orderTrackingTargetUrl = null;
                }
            }

            if (_activeFragmentNavigationController.CurrentVisibleFragment is BaseWebFragment baseWebFragment)
            {
                // Assigned even when null, so a message from an earlier login does not persist on
                // the fragment once it has been handed over.
                baseWebFragment.ViewModel.PostLoginEventMessage = _pendingAccountPostLoginMessage;
                _pendingAccountPostLoginMessage = null;
            }

            if (fragment is KeywordSearchPhoneFragment keywordFragment)
            {
                keywordFragment.ClearDownSearch();
            }

            SendTabBarAnalytics(item);

            return true;
        }

        /// <summary>
        /// Reselecting the active tab pops its controller back via NavigateBack(true) and resyncs
        /// the toolbar and status. Unlike selection, it does not toggle the ad tray or send
        /// analytics.
        /// </summary>
        private void BottomNavigationViewOnItemReselected(object sender, NavigationBarView.ItemReselectedEventArgs e)
        {
            if (!TabBarInitComplete)
            {
                return;
            }

            _navigationBarFragment?.ClearSelection();

            if (_activeFragmentNavigationController.CurrentVisibleFragment is BaseWebFragment webFragment)
            {
                // The reload callback is attached before navigating back, so the web fragment can
                // trigger an account reload.
                webFragment.ReloadAccountAction = new System.Action(ReloadMyAccount);
            }

            _activeFragmentNavigationController.NavigateBack(true);

            _activeFragmentNavigationController.ViewWillAppear();

            var current = _activeFragmentNavigationController.CurrentVisibleFragment as BaseFragment;

            current?.SynchroniseToolbarAndMegaNav();
            UpdateNavigationStatus(current);

            _toolbarController?.ResetToolbarPosition();

            if (current is KeywordSearchPhoneFragment keywordFragment)
            {
                keywordFragment.ClearDownSearch();
            }

            if (_shouldReloadWebview)
            {
                ReloadMyAccount();
                _shouldReloadWebview = false;
            }
        }

        private void SetTargetUrlForOrderTracking()
        {
            // Nothing is built without redirect data, so _orderTrackingTargetUrl keeps its
            // previous value.
            if (_redirectData != null)
            {
                if (_featureService.IsFeatureActive("EnforceRemovalOfAppDomain") && Uri.TryCreate(_redirectData.RedirectUri.ToString().Replace("app.", "www."), UriKind.Absolute, out Uri uriResult))
                {
                    _redirectData.RedirectUri = uriResult;
                }

                // For country code "gb" the tracking URL is the redirect scheme and authority plus the
                // tracking path; every other country, including a null country, uses the
                // international builder.
                _orderTrackingTargetUrl = _clientSession.Country?.CountryCode == "gb"
                ? $"{_redirectData.RedirectUri.Scheme}://{_redirectData.RedirectUri.Authority}/{_clientSession.OrderTrackingTargetUrl()}"
                : _clientSession.GetInternationalOrderTrackingUrl(_redirectData.RedirectUri, _clientSession.OrderTrackingTargetUrl());
            }
        }

        /// <summary>
        /// Maps the selected menu id to a screen name for the Firebase "tool_bar" event. An
        /// unrecognised id sends an empty name.
        /// </summary>
        private void SendTabBarAnalytics(IMenuItem item)
        {
            int itemId = item.ItemId;
            string screenPath = string.Empty;
            var toolbarOpen = new Dictionary<object, object>();

            if (itemId == Resource.Id.menu_account)
            {
                screenPath = "My Account";
            }
            else if (itemId == Resource.Id.menu_search)
            {
                screenPath = "Search";
            }
            else if (itemId == Resource.Id.menu_bag)
            {
                screenPath = "Bag";
            }
            else if (itemId == Resource.Id.menu_home)
            {
                screenPath = "Home";
            }
            else if (itemId == Resource.Id.menu_favourites)
            {
                screenPath = "Favourites";
            }


            string toolbarEntry = screenPath;
            toolbarOpen["tool_bar_open"] = toolbarEntry;

            // The barcode entry is added only for the search tab, and only when both feature flags
            // are active.
            if (itemId == Resource.Id.menu_search && _featureService.IsFeatureActive("NewMenuLayout")
                && _featureService.IsFeatureActive("BarcodeScanner"))
            {
                toolbarOpen.Add("search_barcode", "Enabled");
            }

            _analyticsService.SendEventToFirebase("tool_bar", toolbarOpen);
        }

        /// <summary>
        /// Switches to the lingerie pass tab if it is not already active, then publishes a details
        /// or recommendation message depending on whether a band size is stored.
        /// </summary>
        private async Task OpenLingeriePassTabAsync()
        {
            if (_activeFragmentNavigationController.TabType != ValvaVexTab.LingeriePass)
            {
                // RunOnUiThread runs at once on the UI thread but otherwise posts the switch, so
                // the storage read below may start before the tab changes.
                RunOnUiThread(() => SwitchTab(ValvaVexTab.LingeriePass));
            }

            var lingeriePassBand = await _keyValueStorageService.LocalGetAsync<string>("lingerie_passport_band_size", string.Empty);
            // No stored band size, empty by default, means no measurements yet, so the details
            // flow is requested instead of recommendations. Neither publish is awaited.
            if (string.IsNullOrEmpty(lingeriePassBand))
            {
                MessengerHub.PublishAsync(new LingeriePassDetailsMessage());
                return;
            }

            MessengerHub.PublishAsync(new LingeriePassRecommendationMessage());
        }
    }
}
