/*
 * Turns messenger-hub messages into screen changes for the tabbed start activity: pushed
 * fragments, tab switches, dialogs, a browser hand-off and re-published messages. Most handlers
 * wrap their work in RunOnUiThread. Inside, they clear the bottom bar's selection, build a
 * fragment and its view model, and call Navigate with a back-stack flag and a tag. Those tags
 * matter later: OnConfigurationChanged and RemoveFragmentFromView find fragments by tag, so a tag
 * string must stay in step across handlers. The handlers share activity state such as
 * _navigationBarFragment, _activeFragmentNavigationController and the My Account flags
 * (_shouldReloadWebview, _deeplinkTargetUrl, _pendingAccountPostLoginMessage).
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Android;
using AndroidX.Fragment.App;
using AndroidX.Navigation;
using AndroidX.Navigation.Fragment;
using Next.Droid.Adapters.Favourites.Phone;
using Next.Droid.Fragments;
using Next.Droid.Fragments.BarcodeScanner;
using Next.Droid.Fragments.Common;
using Next.Droid.Fragments.Help;
using Next.Droid.Fragments.PersonalisedItem;
using Next.Droid.Platform.Interfaces;
using Next.Droid.UIControllers;
using TelmeZo.Extensions;
using TelmeZo.Messages;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Extensions;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.Favourites;
using AlmeTix.Shared.Messages.Personalisation;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.ProductPeek;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.ViewModels;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Core.View;
using CommunityToolkit.Mvvm.Input;
using Xamarin.Forms;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Fragments.ProductPage;
using Next.Droid.Fragments.SearchResults;
using Next.Droid.Fragments.SofaBedChairs;
using Next.Droid.Fragments.CMSStorefront;
using Next.Droid.Fragments.SaleClearance;
using Next.Droid.Fragments.StoreLocator;
using Next.Droid.Fragments.Web;
using TelmeZo.Models;
using TelmeZo.ViewModels;
using Exception = System.Exception;
using Orientation = Android.Content.Res.Orientation;
using Next.Droid.Dialogs.Favourites;
using Java.Util;
using Android.Gms.Common;
using Google.Android.Material.Navigation;
using Android.Webkit;

namespace Next.Droid.Activities.Start
{
    public partial class StartTabbedActivity : StartBaseActivity, global::Android.Views.View.IOnClickListener, NavigationBarView.IOnItemSelectedListener
    {
        /// <summary>
        /// Runs after a rotation or other configuration change. It re-syncs the drawer, rebuilds
        /// the eligible fragments for the new configuration, then resizes the toolbar title.
        /// </summary>
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            DrawerController.SyncDrawerState();

            // Only the activity's own fragment manager list is walked, so fragments nested in a
            // tab controller's child manager are not visited here.
            var fragments = SupportFragmentManager.Fragments.Where(f => f != null && f is BaseFragment);
            foreach (var fragment in fragments.Cast<BaseFragment>())
            {
                if (!fragment.ShouldReattachOnRotate)
                {
                    continue;
                }

                // A product page that is not visible, such as one further down the back stack, is
                // left as it is rather than rebuilt.
                if (fragment.Tag == "ProductPage" && !fragment.IsVisible)
                {
                    continue;
                }

                // Fragments tagged "StoreLocator" or "ProductDescription" are neither reattached
                // nor sent the new configuration. These strings must match the tags given to
                // Navigate in StoreLocatorMessageReceived and ProductDescriptionMessageReceived.
                if (fragment.Tag != "StoreLocator" && fragment.Tag != "ProductDescription")
                {
                    // Detaching and reattaching in one transaction destroys and re-creates the
                    // fragment's view against the new configuration. CommitAllowingStateLoss lets
                    // this go through even after the activity's state has been saved.
                    SupportFragmentManager.BeginTransaction().Detach(fragment).Attach(fragment).CommitAllowingStateLoss();
                    // After the view is rebuilt, the fragment also gets the new configuration
                    // directly.
                    fragment?.OnConfigurationChanged(newConfig);
                }
            }

            // The title is capped at 20 ems in landscape and 11 ems in portrait. The return stops
            // the portrait value from overwriting the landscape one.
            if (Resources.Configuration.Orientation == Orientation.Landscape)
            {
                _toolbarController.ToolbarTitleText.SetMaxEms(20);
                return;
            }

            _toolbarController.ToolbarTitleText.SetMaxEms(11);
        }        

        /// <summary>
        /// Called once the home page has loaded. It flags the tab bar as ready, records the Home
        /// screen, tells the ad tray, and only then lets the deep-link service go ahead.
        /// </summary>
        public async Task HomepageLoadCompleteAsync()
        {
            TabBarInitComplete = true;
            _analyticsService.TrackScreenName("Home", "Home", null);
            AdTrayFragment?.HomepageLoaded();
            DeepLinkService.ConfirmIfDeepLinkReady();
        }

        protected void OpenSettingsPageMessageReceived(OpenSettingsPageMessage message)
        {
            RunOnUiThread(() =>
            {
                // Opens settings for a result, which comes back to the activity under request code
                // 113.
                StartActivityForResult(new Intent(this, typeof(SettingsActivity)), 113);
            });
        }

        protected void DisplayAlertMessageReceived(DisplayAlertMessage message)
        {
            RunOnUiThread(() =>
            {
                // Each alert message creates a new dialog and replaces the one held in
                // _favouritesAlertDialog.
                _favouritesAlertDialog = new FavouritesAlertViewDialog(this, message.AlertType);
                _favouritesAlertDialog.Show();
            });
        }

        protected void FavouritesMessageReceived(FavouritesMessage message)
        {
            RunOnUiThread(() =>
            {
                SwitchTab(ValvaVexTab.Favourites);
            });
        }

        protected void BarcodeScannerMessageReceived(BarcodeScannerMessage message)
        {
            RunOnUiThread(() =>
            {
                // Clears the bottom bar's highlight before pushing a screen. Most of the handlers
                // below repeat this step.
                _navigationBarFragment?.ClearSelection();
                _barcodeScannerFragment = new BarcodeScannerFragment();
                // The scanner fragment is kept in a field, and the value Navigate returns is kept
                // in BarcodeTransactionId.
                BarcodeTransactionId = Navigate(_barcodeScannerFragment, addToBackStack: true, tag: "BarcodeScannerFragment");
            });
        }

        protected void BarcodeManualEntryMessageReceived(BarcodeManualEntryMessage message)
        {
            RunOnUiThread(() =>
            {                                                                               
                _navigationBarFragment?.ClearSelection();
                var barcodeManualEntryFragment = new BarcodeManualEntryFragment(message.ManualEntryMode);
                Navigate(barcodeManualEntryFragment, addToBackStack: true, tag: "BarcodeManualEntryFragment");
            });
        }

        protected void BarcodeRecentScansMessageReceived(BarcodeRecentScansMessage message)
        {
            RunOnUiThread(() =>
            {
                _navigationBarFragment?.ClearSelection();
                var barcodeRecentScansFragment = new BarcodeRecentScansFragment();
                Navigate(barcodeRecentScansFragment, addToBackStack: true, tag: "BarcodeRecentScansFragment");
            });
        }

        protected void BarcodeProductSelectedMessageReceived(BarcodeProductSelectedMessage message)
        {
            // Re-publishes the scan as an ordinary product selection that carries only the item
            // number and the BarcodeScanner source. ProductSelectedMessageReceived then opens the
            // product page, so no UI-thread hop is needed here.
            var productSelectedMessage = new ProductSelectedMessage(null, message.ItemNumber, null, null, null, null, null, null, SourceContextType.BarcodeScanner);
            MessengerHub.PublishAsync(productSelectedMessage);
        }

        protected void BarcodeNotFoundMessageReceived(BarcodeNotFoundMessage message)
        {
            RunOnUiThread(() =>
            {
                _navigationBarFragment?.ClearSelection();
                var barcodeNotFoundFragment = new BarcodeNotFoundFragment();
                Navigate(barcodeNotFoundFragment, addToBackStack: true, tag: "BarcodeNotFoundFragment");
            });            
        }
        protected void CategorySelectionMessageReceived(CategorySelectedMessage message)
        {
            // The category opens on the results page, which loads it from the message's URLs; an
            // A to Z brands link opens the brands directory of its path ("/brands/women"), which
            // the catalogue's content answers.
            RunOnUiThread(() =>
            {
                _navigationBarFragment?.ClearSelection();
                if (message.SearchType == SearchType.BrandsAZ)
                {
                    var brandsFragment = _serviceProvider.Construct<Next.Droid.Fragments.AZBrands.BrandsDirectoryFragment>();
                    brandsFragment.TargetUrl = System.Uri.TryCreate(message.ApiUrl, UriKind.Absolute, out var link) ? link.AbsolutePath : message.ApiUrl;
                    Navigate(brandsFragment, addToBackStack: true, tag: "AZBrandsFragment");
                    return;
                }
                // Every URL from the message is handed to the view model, and the results page
                // loads from them once it is shown.
                var searchResultsFragment = new SearchResultsPhoneFragment();
                searchResultsFragment.ViewModel.SearchType = message.SearchType;
                searchResultsFragment.ViewModel.InitialApiUrl = message.ApiUrl;
                searchResultsFragment.ViewModel.InitialUrl = message.Url;
                searchResultsFragment.ViewModel.CanonicalUrl = message.CanonicalUrl;
                searchResultsFragment.ViewModel.InitialDepartment = message.DepartmentCategory;
                Navigate(searchResultsFragment, addToBackStack: true, tag: "SearchResultsFragment");
            });
        }

        private bool CanUseEpmPlp(CategorySelectedMessage message)
        {
            if (_clientSession.IsSaleEventMode)
            {
                return false;
            }

            const string catalogueUrlPart = "api/catalogue/";

            if (!string.IsNullOrEmpty(message.Url)
                && !message.Url.Contains(catalogueUrlPart, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (string.IsNullOrEmpty(message.Url)
                && !string.IsNullOrEmpty(message.CanonicalUrl)
                && !message.CanonicalUrl.Contains(catalogueUrlPart, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (string.IsNullOrEmpty(message.Url)
                && string.IsNullOrEmpty(message.CanonicalUrl)
                && !string.IsNullOrEmpty(message.ApiUrl)
                && !message.ApiUrl.Contains(catalogueUrlPart, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        protected void MyAccountMessageReceived(MyAccountMessage message)
        {
            if (!string.IsNullOrEmpty(message.TargetUrl))
            {
                // A target URL that contains either account path, ignoring case, sets the credit
                // flag and stores the URL as the deep-link target. Nothing here clears these
                // fields when a later message has no such URL.
                if (message.TargetUrl.Contains("myaccount/nextunlimited", StringComparison.OrdinalIgnoreCase) || 
                    message.TargetUrl.Contains("myaccount/creditaccount", StringComparison.OrdinalIgnoreCase))
                {
                    _isTargetUrlMyAccountCredit = true;
                    _deeplinkTargetUrl = message.TargetUrl;
                }
            }

            // Open marks the account webview for reload and parks the follow-on message to be sent
            // after login, then switches to the My Account tab.
            if (message.Instruction == MyAccountMessageInstruction.Open)
            {
                _shouldReloadWebview = true;
                _pendingAccountPostLoginMessage = message.FollowOnEventMessage;

                RunOnUiThread(() =>
                {
                    SwitchTab(ValvaVexTab.MyAccount);
                });
            }
            else if (_activeFragmentNavigationController.CurrentVisibleFragment is MyAccountWebFragment)
            {
                RunOnUiThread(() =>
                {
                    _activeFragmentNavigationController.ViewWillAppear();
                });
            }
            else
            {
                // Otherwise, one back step is taken.
                OnBackPressed();
            }
        }

        public void ReloadMyAccount()
        {
            // Rebuilds the root fragment of the My Account tab's controller. Nothing happens if no
            // controller has that tab type.
            _fragmentNavigationControllers.FirstOrDefault(fnc => fnc.TabType == ValvaVexTab.MyAccount)?.CreateRootFragment();
        }

        private async Task<RedirectData> TransferSessionRequest()
        {
            // The order service is resolved from the container at call time rather than from a
            // field.
            var _orderService = Ioc.Default.GetRequiredService<IOrderService>();

            var transferSessionTask = _orderService.TransferSessionToAccount();

            // RunSafe absorbs a failure, so the task's own state decides the result. A faulted,
            // cancelled or unfinished transfer returns null.
            await TaskRunner.RunSafe(transferSessionTask);

            if (transferSessionTask.IsCompleted && !transferSessionTask.IsFaulted && !transferSessionTask.IsCanceled)
            {
                return transferSessionTask.Result;
            }

            return null;
        }
        protected void PerformKeywordSearchMessageReceived(PerformKeywordSearchMessage message)
        {
            // The V2 results page is used only when both EPM and enhanced PLP are active. The V2
            // page gets no initial filter, because only the older page takes message.Filter.
            if (_featureService.IsFeatureActive("EpmPlp") && _featureService.IsFeatureActive("EnhancedPLP"))

            {
                var searchResultsFragment = new SearchResultsPhoneFragmentV2();
                searchResultsFragment.ViewModel.SearchType = message.SearchType;
                searchResultsFragment.ViewModel.InitialKeyword = message.Keyword;
                searchResultsFragment.ViewModel.IsSuggestion = message.IsSuggestion;

                // The fragment and its view model are set up on the calling thread; only the
                // navigation itself moves to the UI thread.
                RunOnUiThread(() =>
                {
                    Navigate(searchResultsFragment, addToBackStack: true, tag: "SearchResultsFragment");
                });
            }
            else
            {
                var searchResultsFragment = new SearchResultsPhoneFragment();
                searchResultsFragment.ViewModel.SearchType = message.SearchType;
                searchResultsFragment.ViewModel.InitialKeyword = message.Keyword;
                searchResultsFragment.ViewModel.InitialFilter = message.Filter;
                searchResultsFragment.ViewModel.IsSuggestion = message.IsSuggestion;

                RunOnUiThread(() =>
                {
                    Navigate(searchResultsFragment, addToBackStack: true, tag: "SearchResultsFragment");
                });
            }
        }

        protected void HomeMessageReceived(HomeMessage message)
        {
            // The lambda is async, so the cookie update finishes before any navigation change on
            // the UI thread.
            RunOnUiThread(async () =>
            {
                await _clientSession.UpdateApplicationCookies();
                // Popping the first entry with Inclusive empties the whole activity-level back
                // stack. For example, three stacked screens are all removed in one call.
                if (SupportFragmentManager.BackStackEntryCount > 0)
                {
                    SetSupportActionBar(_toolbarController.Toolbar);
                    _navigationBarFragment?.ClearSelection();
                    var backStackEntry = SupportFragmentManager.GetBackStackEntryAt(0);
                    SupportFragmentManager.PopBackStack(backStackEntry.Id, (int)PopBackStackFlags.Inclusive);
                    DrawerController.DrawerIndicatorEnabled = true;
                    // Publishing a highlight message with no department clears the bar highlight
                    // through NavigationHighlightMessageReceived.
                    MessengerHub.PublishAsync(new NavigationHighlightMessage(null));
                }

                // The toolbar, mega navigation and ad tray are updated after the tab switch,
                // because they read the fragment that is visible at that point.
                SwitchTab(ValvaVexTab.Home);
                _toolbarController?.UpdateBrariTraButtonVisibility(true);
                SynchroniseToolbarAndMegaNavForCurrentVisibleFragment();
                ToggleAdTrayVisibility(_activeFragmentNavigationController.CurrentVisibleFragment);
            });
        }

        protected void SaleClearanceStoreFrontMessageReceived(SaleClearanceStoreFrontMessage saleClearanceStoreFrontMessage)
        {
            RunOnUiThread(() =>
            {
                _navigationBarFragment?.ClearSelection();

                // The filter view model comes from the container. It is filled in only when the
                // message carries at least one department; otherwise it is passed on as resolved.
                var viewModelFilter = Ioc.Default.GetRequiredService<SaleClearanceFilterViewModel>();
                if (saleClearanceStoreFrontMessage.Departments != null && saleClearanceStoreFrontMessage.Departments.Count > 0)
                {
                    viewModelFilter.SearchType = saleClearanceStoreFrontMessage.SearchType;
                    viewModelFilter.NewSale = true;
                    viewModelFilter.Departments = saleClearanceStoreFrontMessage.Departments;
                }

                var saleClearanceStoreFrontFragment = new SaleClearanceStoreFrontFragment(saleClearanceStoreFrontMessage.SearchType, viewModelFilter);
                Navigate(saleClearanceStoreFrontFragment, addToBackStack: true, tag: "SaleClearanceStoreFrontFragment");
            });
        }

        protected void LaunchExternalUrlMessageReceived(LaunchExternalUrlMessage message)
        {
            RunOnUiThread(() =>
            {
                // Asks the user before leaving. The browser intent for message.Url starts only
                // when OK is chosen.
                TelmeZo.Infrastructure.Alert.Show(_translationProvider.Translate("You are leaving the app"),
                    _translationProvider.Translate("Sorry, this is not yet available in app. Selecting OK will transfer you to our Mobile site to continue browsing."), showCancelButton: true,
                    alertDismissedAction: (okClicked) =>
                    {
                        if (okClicked)
                        {
                            StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(message.Url)));
                        }
                    });
            });
        }

        protected void ProductSelectedMessageReceived(ProductSelectedMessage message)
        {
            RunOnUiThread(() =>
            {
                _navigationBarFragment?.ClearSelection();

                // Native view
                var productPageFragment = ProductPageFragmentFactory.Create(message, false);
                // The product page goes onto the back stack with the class name as its tag,
                // full-screen as the fragment reports, and no target tab.
                Navigate(productPageFragment, true, false, nameof(ProductPageFragment), productPageFragment.IsFullScreen, targetTab: ValvaVexTab.None);
            });
        }

        protected void ProductPeekMessageReceived(ProductPeekMessage message)
        {
            // Long-press peek runs only when its feature is active. It is ignored while a product
            // page is being opened, in sale-event mode, and for spread URLs the app config treats
            // as configurable product pages.
            if (_featureService.IsFeatureActive("PlpLongPressToProductPeek"))
            {
                if (_isNavigatingToPdp || _clientSession.IsSaleEventMode || _clientSession.AppConfig.IsConfigurablePDP(message.SpreadUrl))
                {
                    return;
                }

                if (message.Source == SourceContextType.CarouselClusterItem)
                {
                    DrawerController.CloseDrawer();
                }

                FormsContainerFragment<ProductPeekViewModel> productPeekFragment = null;
                // The view model is built on the calling thread; the fragment and the blur dialog
                // are built on the UI thread.
                var vm = _serviceProvider.Construct<ProductPeekViewModel>(message.ItemNumber, message.ItemAddedToBagAction, message.Source, message.SearchType);

                RunOnUiThread(() =>
                {
                    try
                    {
                        productPeekFragment = _serviceProvider.Construct<FormsContainerFragment<ProductPeekViewModel>>(vm, false, _fragmentProvider.Value);
                        var peekDialog = new BlurDialog(productPeekFragment);
                        
                        // The close command is set after the dialog exists so its closure can
                        // close that dialog. It marks the view model as closing and records the
                        // close before hiding the popup.
                        vm.CloseCommand = new RelayCommand(() =>
                        {
                            vm.IsClosing = true;
                            AnalyticsExtensions.TrackProductPeekClose(_analyticsService, _firebaseStrings, message.ItemNumber, message.ItemTitle);
                            peekDialog.ClosePopup();
                        });

                        // The open is recorded before the dialog is shown under the
                        // "ProductPeekPage" tag.
                        AnalyticsExtensions.TrackProductPeekOpen(_analyticsService, _firebaseStrings, message.ItemNumber, message.ItemTitle);
                        peekDialog.Show(SupportFragmentManager, "ProductPeekPage");
                    }
                    catch (Exception)
                    {
                    }
                });
            }
        }

        protected void SBCOptionSelectedMessageReceived(SBCOptionSelectedMessage message)
        {
            // The sofa, bed and chair option screens navigate on the calling thread and leave the
            // bottom bar selection as it is.
            var productOptionsFragment = new SBCOptionsFragment();
            Navigate(productOptionsFragment, addToBackStack: true, tag: "FragmentTagSBCProductOptionsPage");
        }

        protected void SBCFurtherOptionSelectedMessageReceived(SBCFurtherOptionSelectedMessage message)
        {
            var productFurtherInfoFragment = new SBCFurtherInfoFragment(message.SelectedPage);
            // The further-info and fabric-info screens share the tag
            // "FragmentTagSBCProductMoreInfoPage".
            Navigate(productFurtherInfoFragment, addToBackStack: true, tag: "FragmentTagSBCProductMoreInfoPage");
        }

        protected void SBCFabricInformationMessageReceived(SBCFabricInformationMessage message)
        {
            var productFabricInfoFragment = new SBCFabricInfoFragment();
            Navigate(productFabricInfoFragment, addToBackStack: true, tag: "FragmentTagSBCProductMoreInfoPage");
        }

        protected void ProductDescriptionMessageReceived(ProductDescriptionMessage message)
        {
            RunOnUiThread(() =>
            {
                _navigationBarFragment?.ClearSelection();
                var descriptionFragment = new ProductPageDescriptionFragment(message.ActiveStyle, message.ActiveSubStyle, message.ActiveCustomColour);
                // The "ProductDescription" tag is one that OnConfigurationChanged leaves out of
                // rebuilding on rotation.
                Navigate(descriptionFragment, addToBackStack: true, tag: "ProductDescription");
            });
        }

        private void PersonalisedPortalMessageReceived(LaunchPersonalisationPortalMessage msg)
        {
            RunOnUiThread(() =>
            {
                _navigationBarFragment?.ClearSelection();
                var frag = new PersonalisedItemFragment();
                // The view model is initialised from the message before navigation, so its data is
                // in place when the fragment's view is created.
                frag.ViewModel.Init(msg);

                // Pushed onto the back stack under "PersonalisedItem", full-screen as the fragment
                // reports.
                Navigate(frag, true, false, "PersonalisedItem", frag.IsFullScreen);
            });
        }

        private void CMSStorefrontSelectedMessageReceived(CMSStorefrontSelectedMessage message)
        {
            RunOnUiThread(() =>
            {
                _navigationBarFragment?.ClearSelection();
                var cmsStorefrontFragment = new CMSStorefrontFragment(pageId: message.PageId, isHelpPage: message.IsHelpPage);
                var isFragmentAdded = true;
                var fromSearchResults = SupportFragmentManager.BackStackEntryCount > 0;
                // Only when the current tab has child back-stack entries is its last non-null
                // child fragment checked for a results page.
                if (_activeFragmentNavigationController.ChildFragmentManager?.BackStackEntryCount > 0)
                {
                    var lastFragment = _activeFragmentNavigationController.ChildFragmentManager.Fragments?.LastOrDefault(x => x != null);
                    // To replace a results page, it is removed from the tab's child manager and
                    // the tab controller steps back. The removal is committed, then one
                    // activity-level back-stack entry is popped.
                    if (message.ReplaceInNavigationStack &&
                        (lastFragment is SearchResultsPhoneFragment || lastFragment is SearchResultsPhoneFragmentV2))
                    {
                        var managerTransaction = _activeFragmentNavigationController?.ChildFragmentManager?.BeginTransaction();
                        managerTransaction?.Remove(lastFragment);
                        _activeFragmentNavigationController?.NavigateBack(true);
                        SupportFragmentManager?.CommitTransactionSafely(managerTransaction);
                        SupportFragmentManager?.PopBackStack();
                    }

                    // The last fragment is read again after any removal. If a results page is
                    // still on top and the message asks for it, the storefront is shown without a
                    // back-stack entry.
                    var newLastFragment = _activeFragmentNavigationController.ChildFragmentManager.Fragments?.LastOrDefault(x => x != null);
                    if (newLastFragment is SearchResultsPhoneFragment || newLastFragment is SearchResultsPhoneFragmentV2)
                    {
                        if (message.ExcludeFromBackStack)
                        {
                            isFragmentAdded = false;
                        }
                    }
                }

                Navigate(cmsStorefrontFragment, addToBackStack: isFragmentAdded, tag: "CMSStorefrontFragment");
            });
        }

        protected void NavigationHighlightMessageReceived(NavigationHighlightMessage message)
        {
            RunOnUiThread(() =>
            {
                // Both a missing message and a missing department clear the highlight by passing
                // null.
                if (message?.HighlightedDepartment != null)
                {
                    _navigationBarFragment?.UpdateNavigationHighlight(message.HighlightedDepartment);
                }
                else
                {
                    _navigationBarFragment?.UpdateNavigationHighlight(null);
                }
            });
        }
        /// <summary>
        /// Removes from the activity's fragment manager every fragment whose tag equals name, and
        /// pops the back stack once for each match. A fragment with no tag is compared as "".
        /// </summary>
        public void RemoveFragmentFromView(string name)
        {
            var manager = SupportFragmentManager;

            if (manager != null)
            {
                foreach (var lastFragment in manager?.Fragments)
                {
                    if ((lastFragment?.Tag ?? "") == name)
                    {
                        var fragmentTransaction = manager.BeginTransaction();
                        fragmentTransaction.Remove(lastFragment);
                        SupportFragmentManager.CommitTransactionSafely(fragmentTransaction);
                        manager.PopBackStack();
                    }
                }
            }
        }

        protected void ViewShoppingBagMessageReceived(ViewShoppingBagMessage message)
        {
            RunOnUiThread(() =>
            {
                // Records the Cart screen and drops any fragment tagged "MyAccountFragment" before
                // switching to the Bag tab.
                AnalyticsService.TrackScreenName("Cart", "Cart", null);
                RemoveFragmentFromView("MyAccountFragment");
                SwitchTab(ValvaVexTab.Bag);
                // The item to scroll to is set only when the bag view model already exists.
                if (ShoppingBagViewModel != null)
                {
                    ShoppingBagViewModel.ScrollItem = message.Item;
                }
            });
        }

        protected void CheckoutMessageReceived(CheckoutMessage message)
        {
            RunOnUiThread(() =>
            {
                var checkoutPhoneWebFragment = new CheckoutPhoneWebFragment();
                // Closing checkout steps back and then marks the account webview for reload.
                checkoutPhoneWebFragment.CloseCallback = () =>
                {
                    OnBackPressed();
                    _shouldReloadWebview = true;
                };
                checkoutPhoneWebFragment.TitleText = _translationProvider.Translate("Checkout");
                // Checkout opens full-screen with a translated title and no target tab.
                Navigate(checkoutPhoneWebFragment, addToBackStack: true, tag: "CheckOut", fullScreen: true, targetTab: ValvaVexTab.None);
            });
        }

        protected void StoreLocatorMessageReceived(StoreLocatorMessage message)
        {
            RunOnUiThread(() =>
            {
                _navigationBarFragment?.ClearSelection();
                // Built through the container, and tagged "StoreLocator" so that rotation does not
                // rebuild it.
                var storeLocatorPhoneFragment = Ioc.Default.Construct<StoreLocatorPhoneFragment>();

                Navigate(storeLocatorPhoneFragment, addToBackStack: true, tag: "StoreLocator");
            });
        }

        protected void HelpMessageReceived(HelpMessage message)
        {
            // Any country other than "gb", including an unknown country, shows help as CMS
            // storefront pages through a published message. "gb" gets the native help screen.
            if (!string.Equals(_clientSession?.Country?.CountryCode, "gb", StringComparison.OrdinalIgnoreCase))
            {
                _navigationBarFragment?.ClearSelection();
                RunOnUiThread(() =>
                {
                    var cmsStorefrontMessage = new CMSStorefrontSelectedMessage();

                    // Both "terms-and-conditions" and "contact-us" open "terms-app" when the
                    // country code equals "ie" exactly, and "terms" otherwise. "faq" maps to
                    // "faqs" and the cookies id to "privacypolicy". Any other id publishes the
                    // message with no page id set.
                    switch (message.SelectedHelpId)
                    {
                        case "terms-and-conditions":
                        case "contact-us":
                            if ( _clientSession?.Country?.CountryCode == "ie")
                            {

                                cmsStorefrontMessage.PageId = "terms-app";
                                cmsStorefrontMessage.IsHelpPage = true;
                            }
                            else
                            {
                                cmsStorefrontMessage.PageId = "terms";
                                cmsStorefrontMessage.IsHelpPage = true;
                            }
                            break;
                        case "faq":
                            cmsStorefrontMessage.PageId = "faqs";
                            cmsStorefrontMessage.IsHelpPage = true;
                            break;
                        case "cookies-and-privacy-policy":
                            cmsStorefrontMessage.PageId = "privacypolicy";
                            cmsStorefrontMessage.IsHelpPage = true;
                            break;
                    }

                    MessengerHub.PublishAsync(cmsStorefrontMessage);
                });
            }
            else
            {
                RunOnUiThread(() =>
                {
                    _navigationBarFragment?.ClearSelection();
                    var helpPhoneFragment = new HelpPhoneFragment();
                    // The native help screen opens on the topic named by the message's help id.
                    helpPhoneFragment.ViewModel.SelectedHelpTopicId = message.SelectedHelpId;

                    Navigate(helpPhoneFragment, addToBackStack: true, tag: helpPhoneFragment.Tag);
                });
            }
        }
    }
}
