/*
 * Handles messenger messages for the phone start activity by turning each one into a navigation,
 * dialog, drawer change or external intent, with most UI work marshalled through RunOnUiThread.
 * The handlers share activity state: navigationBarFragment, whose selection is usually cleared
 * before a new page is pushed, drawerLayout with its start drawer and its end drawer that holds
 * the shopping bag, and flags such as keywordSearchVisible, drawerOpening and
 * IsNavigatingToSuperzoom. Sizing guide requests run through a chain: the visibility switch, a
 * catalogue fetch, then either the new fragment or the legacy web dialog or storefront page. Links
 * that leave the app go through a confirmation dialog before an ActionView intent is started.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Fragment.App;
using Android.Net;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Fragments.Common;
using Next.Droid.Fragments.CMSStorefront;
using Next.Droid.Fragments.Help;
using Next.Droid.Fragments.KeywordSearch;
using Next.Droid.Fragments.PersonalisedItem;
using Next.Droid.Fragments.ProductPage;
using Next.Droid.Fragments.SaleClearance;
using Next.Droid.Fragments.SearchResults;
using Next.Droid.Fragments.SizingGuide;
using Next.Droid.Fragments.SofaBedChairs;
using Next.Droid.Fragments.StoreLocator;
using Next.Droid.Platform.Dialogs;
using AlmeTix.Shared.Models.SizeGuide;
using TelmeZo.Services.Interfaces;
using TelmeZo.ViewModels;
using System;
using AlmeTix.Android.SizingGuide;
using Xamarin.Forms.Platform.Android;
using TelmeZo.Models;
using TelmeZo.Messages;
using AlmeTix.Shared.Messages.Personalisation;
using TelmeZo.Extensions;
using ZXing.Net.Mobile.Android;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared;
using TelmeZo.Infrastructure;
using AlmeTix.Shared.ViewModels;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using System.Threading.Tasks;
using Next.Droid.Fragments.Web;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using WebView = Android.Webkit.WebView;
using AlmeTix.Android.Controls;
using AlmeTix.Android.WebViewClients;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Providers.Interfaces;
using TelmeZo.Providers;
using TelmeZo.Enumerations;
using Xamarin.Forms;
using AlmeTix.Shared.ProductPeek;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Android.Controls;
using Next.Droid.Fragments.ProductPage;
using AlmeTix.Shared.DependencyInjection;
using Exception = Java.Lang.Exception;
using Uri = Android.Net.Uri;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services;
using AlmeTix.Android.Services.Interfaces;
using Android.Webkit;
using CookieManager = Android.Webkit.CookieManager;
using AlmeTix.Android.Providers.SupportProviders;

namespace Next.Droid.Activities.Start;

public partial class StartPhoneActivity : StartBaseActivity, AlmeTix.Android.Views.Interfaces.IToolbarUIController
{
    /// <summary>
    /// A null message does nothing. The V2 results fragment is used only when both "EpmPlp" and
    /// "EnhancedPLP" are active; if either is off, the older fragment is used. Only the older one
    /// receives message.Filter as its InitialFilter.
    /// </summary>
    protected void PerformKeywordSearchMessageReceived(PerformKeywordSearchMessage message)
    {
        RunOnUiThread(() =>
        {
            if (message == null)
            {
                return;
            }
            else if (_featureService.IsFeatureActive("EpmPlp")
                && _featureService.IsFeatureActive("EnhancedPLP"))
            {
                var searchResultsFragment = new SearchResultsPhoneFragmentV2();
                searchResultsFragment.ViewModel.SearchType = message.SearchType;
                searchResultsFragment.ViewModel.InitialKeyword = message.Keyword;
                searchResultsFragment.ViewModel.IsSuggestion = message.IsSuggestion;

                // This runs inside the outer UI-thread lambda, so Android runs this navigation
                // straight away rather than queueing it.
                RunOnUiThread(() =>
                {
                    Navigate(searchResultsFragment, true, false, "SearchResultsFragment");
                });
                return;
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
                    Navigate(searchResultsFragment, true, false, "SearchResultsFragment");
                });
            }
        });
    }

    /// <summary>
    /// keywordSearchVisible is cleared on the calling thread before the queued fragment removal
    /// runs, so a check of the flag made after this call already sees false.
    /// </summary>
    public void DismissKeywordSearch()
    {
        keywordSearchVisible = false;
        RunOnUiThread(() =>
        {
            var transaction = SupportFragmentManager.BeginTransaction();
            transaction.Remove(keywordSearchFragment);
            transaction.Commit();

            navigationBarFragment?.ClearSelection();

            // Commit is asynchronous, so the keyword search fragment can still be in Fragments at
            // this point; the filter skips it. The last other fragment decides nav visibility: if
            // it is a BaseFragment with HidePrimaryNavigation true, the frame becomes Gone, and if
            // it is not a BaseFragment, visibility is left unchanged.
            var previousFragment = SupportFragmentManager.Fragments.LastOrDefault(x => !(x is KeywordSearchPhoneFragment));
            if (previousFragment is Fragments.BaseFragment baseFragment)
            {
                PrimaryNavFrame.Visibility = baseFragment.HidePrimaryNavigation ? ViewStates.Gone : ViewStates.Visible;
            }
        });
    }

    protected void HomeMessageReceived(HomeMessage message)
    {
        // The lambda is async so that NavigateHome runs only after the application cookies have
        // been updated.
        RunOnUiThread(async () =>
        {
            await TelmeZo.Models.ClientSession.Current.UpdateApplicationCookies(false);
            NavigateHome();
        });
    }

    /// <summary>
    /// Builds the review page from the message. The nav data is built once and used twice: to
    /// initialise the view model and to read the description under ProductDescNavKey for the
    /// fragment title.
    /// </summary>
    void ShowReviewMessageReceived(ReviewMessage showReview)
    {
        RunOnUiThread(() =>
        {
            navigationBarFragment.ClearSelection();
            var reviewViewModel = Ioc.Default.Construct<ProductReviewViewModel>();
            var navData = ProductReviewViewModel.GetNavData(showReview.ReviewResponse, showReview.ProductId, showReview.ProductDescription);
            reviewViewModel.Init(navData);
            var fragment = Ioc.Default.Construct<ProductReviewPhoneFragment>();
            fragment.ViewModel = reviewViewModel;
            fragment.ProductDescription = navData[ProductReviewViewModel.ProductDescNavKey];
            Navigate(fragment, true, false);
        });
    }

    /// <summary>
    /// Does nothing to the stack when it is empty. Otherwise it pops back to the first entry
    /// inclusively, so every entry is removed: with three entries on the stack, all three go and
    /// the root content is shown. It then restores the drawer indicator and publishes a highlight
    /// message with a null department.
    /// </summary>
    void NavigateHome()
    {
        if (SupportFragmentManager.BackStackEntryCount > 0)
        {
            SetSupportActionBar(Toolbar);
            navigationBarFragment.ClearSelection();

            var entry = SupportFragmentManager.GetBackStackEntryAt(0);
            // PopBackStackImmediate runs synchronously, so the steps after it see the emptied
            // stack.
            SupportFragmentManager.PopBackStackImmediate(entry.Id, (int)PopBackStackFlags.Inclusive);

            DrawerToggle.DrawerIndicatorEnabled = true;
            MessengerHub.PublishAsync(new NavigationHighlightMessage(null));
            DeepLinkUsedRefreshHomepage();
        }

        // The ad tray is shown even when the back stack was already empty.
        if (_adTrayLayout != null)
            _adTrayLayout.Visibility = ViewStates.Visible;
    }

    /// <summary>
    /// The filter view model comes from the container. Its SearchType, NewSale and Departments are
    /// set only when the message carries at least one department; otherwise it is passed on as it
    /// is.
    /// </summary>
    protected void SaleClearanceStoreFrontMessageReceived(SaleClearanceStoreFrontMessage saleClearanceStoreFrontMessage)
    {
        RunOnUiThread(() =>
        {
            navigationBarFragment.ClearSelection();

            var filterViewModel = Ioc.Default.GetRequiredService<SaleClearanceFilterViewModel>();

            if (saleClearanceStoreFrontMessage.Departments != null && saleClearanceStoreFrontMessage.Departments.Count > 0)
            {
                filterViewModel.SearchType = saleClearanceStoreFrontMessage.SearchType;
                filterViewModel.NewSale = true;
                filterViewModel.Departments = saleClearanceStoreFrontMessage.Departments;
            }

            Navigate(new SaleClearanceStoreFrontFragment(saleClearanceStoreFrontMessage.SearchType, filterViewModel), true, true, "SaleClearanceStoreFrontFragment");
        });
    }

    /// <summary>
    /// Shows a "leaving the app" confirmation and opens message.Url in an outside app through
    /// ActionView only when OK is pressed.
    /// </summary>
    protected void LaunchExternalUrlMessageReceived(LaunchExternalUrlMessage message)
    {
        RunOnUiThread(() =>
        {
            Alert.Show("You are leaving the app".Translate(), "Sorry, this is not yet available in app. Selecting OK will transfer you to our Mobile site to continue browsing.".Translate(), true, okClicked =>
            {
                if (okClicked == true)
                {
                    StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(message.Url)));
                }
            });
        });
    }

    /// <summary>
    /// Passes the fragment's own IsFullScreen so the factory-made page decides whether it hides the
    /// app chrome.
    /// </summary>
    protected void ProductSelectedMessageReceived(ProductSelectedMessage message)
    {
        RunOnUiThread(() =>
        {
            navigationBarFragment?.ClearSelection();
            // The product page is made as the tabbed activity makes it; the phone has no web view setting.
            var productPageFragment = ProductPageFragmentFactory.Create(message, false);
            Navigate(productPageFragment, addToBackStack: true, tag: "ProductPage", fullScreen: productPageFragment.IsFullScreen, userActivityToolbar: true);
        });
    }

    /// <summary>
    /// Does nothing unless "PlpLongPressToProductPeek" is active. Even then it returns early while
    /// a product page navigation is in progress, in sale event mode, or when the app config treats
    /// the spread URL as a configurable product page.
    /// </summary>
    protected void ProductPeekMessageReceived(ProductPeekMessage message)
    {
        if (_featureService.IsFeatureActive("PlpLongPressToProductPeek"))
        {
            if (_isNavigatingToPdp)
            {
                return;
            }
            else if (_clientSession.IsSaleEventMode)
            {
                return;
            }
            else if (_clientSession.AppConfig.IsConfigurablePDP(message.SpreadUrl))
            {
                return;
            }

            if (message.Source == SourceContextType.ShoppingBag)
            {
                // A peek started from the shopping bag closes both drawers first so the peek
                // dialog is not shown behind the bag.
                drawerLayout.CloseDrawers();
            }

            FormsContainerFragment<ProductPeekViewModel> productPeekFragment = null;
            // The view model is built on the calling thread with the item number, the added-to-bag
            // callback, the source and the search type. Only the fragment and dialog are built on
            // the UI thread.
            var viewModel = _serviceProvider.Construct<ProductPeekViewModel>(message.ItemNumber, message.ItemAddedToBagAction, message.Source, message.SearchType);
            RunOnUiThread(() =>
            {
                try
                {
                    productPeekFragment =
                        _serviceProvider.Construct<FormsContainerFragment<ProductPeekViewModel>>(viewModel, false, _fragmentProvider.Value);
                    var peekDialog = new BlurDialog(productPeekFragment);
                    // CloseCommand is set after peekDialog exists so that the command can close
                    // it. It marks the view model as closing and logs the close before the popup
                    // goes.
                    viewModel.CloseCommand = new RelayCommand(() =>
                    {
                        viewModel.IsClosing = true;

                        _analyticsService.TrackProductPeekClose(_firebaseStrings, message.ItemNumber, message.ItemTitle);

                        peekDialog.ClosePopup();
                    });
                    _analyticsService.TrackProductPeekOpen(_firebaseStrings, message.ItemNumber, message.ItemTitle);
                    peekDialog.Show(SupportFragmentManager, "ProductPeekPage");
                }
                catch
                {
                }
            });
        }
    }

    /// <summary>
    /// The flag is set before navigating, and while it stays true, further zoom messages are
    /// ignored, so repeated messages cannot stack several zoom pages. The fifth Navigate argument
    /// is true, the position other calls here fill with a fragment's IsFullScreen.
    /// </summary>
    protected void SuperZoomMessageReceived(SuperZoomMessage message)
    {
        if (!IsNavigatingToSuperzoom)
        {
            IsNavigatingToSuperzoom = true;
            var imageZoomFragment = new ImageZoomFragment(message.ImageZoomUrls, message.ThumbnailUrls, message.Index, message.Title, message.ItemNumber, message.SuperzoomClosedCallback, message.ItemSelectedCallback);
            Navigate(imageZoomFragment, true, false, "ProductImageZoomFragment", true);
        }
    }

    /// <summary>
    /// Pushes the sofa options page. The message content is not read.
    /// </summary>
    protected void SBCOptionSelectedMessageReceived(SBCOptionSelectedMessage message)
    {
        var fragment = new SBCOptionsFragment();
        Navigate(fragment, true, false, "FragmentTagSBCProductOptionsPage");
    }

    /// <summary>
    /// Only SelectedPage is taken from the message. This page and the fabric page share one tag.
    /// </summary>
    protected void SBCFurtherOptionSelectedMessageReceived(SBCFurtherOptionSelectedMessage message)
    {
        var fragment = new SBCFurtherInfoFragment(message.SelectedPage);
        Navigate(fragment, true, false, "FragmentTagSBCProductMoreInfoPage");
    }

    protected void SBCFabricInformationMessageReceived(SBCFabricInformationMessage message)
    {
        var fragment = new SBCFabricInfoFragment();
        Navigate(fragment, true, false, "FragmentTagSBCProductMoreInfoPage");
    }

    /// <summary>
    /// Routes the lock flag to the lock or unlock helper on the UI thread.
    /// </summary>
    protected void DrawerLayoutStateMessageReceived(DrawerLayoutStateMessage message)
    {
        RunOnUiThread(() =>
        {
            if (message.IsDrawerLock)
            {
                DrawerLayout_LockRightOpenDrawer();
            }
            else
            {
                DrawerLayout_UnLockRightOpenDrawer();
            }
        });
    }

    protected void DrawerLayout_LockRightOpenDrawer()
    {
        // The lock is applied only while the end drawer, the one the shopping bag opens, is open.
        // It locks the start drawer closed, keeps the end drawer locked open and then closes the start drawer.
        if (drawerLayout.IsDrawerOpen((int)GravityFlags.End))
        {
            drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed, (int)GravityFlags.Start);
            drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedOpen, (int)GravityFlags.End);
            drawerLayout.CloseDrawer((int)GravityFlags.Start);
        }
    }

    /// <summary>
    /// The start drawer is always closed. Locks are reset to unlocked for all drawers only when the
    /// end drawer is open; if it is closed, any lock modes set earlier stay in place.
    /// </summary>
    protected void DrawerLayout_UnLockRightOpenDrawer()
    {
        drawerLayout.CloseDrawer((int)GravityFlags.Start);
        if (drawerLayout.IsDrawerOpen((int)GravityFlags.End))
        {
            drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeUnlocked);
        }
    }

    /// <summary>
    /// Opens the description page for the style, sub-style and custom colour that are currently
    /// active.
    /// </summary>
    protected void ProductDescriptionMessageReceived(ProductDescriptionMessage message)
    {
        RunOnUiThread(() =>
        {
            navigationBarFragment.ClearSelection();
            var fragment = new ProductPageDescriptionFragment(message.ActiveStyle, message.ActiveSubStyle, message.ActiveCustomColour);
            Navigate(fragment, true, false, "ProductDescription", fragment.IsFullScreen);
        });
    }

    /// <summary>
    /// The fragment's view model is initialised from the message before navigation, so the page
    /// opens with its data already set.
    /// </summary>
    void PersonalisedPortalMessageReceived(LaunchPersonalisationPortalMessage msg)
    {
        RunOnUiThread(() =>
        {
            navigationBarFragment.ClearSelection();
            var fragment = new PersonalisedItemFragment();
            fragment.ViewModel.Init(msg);
            Navigate(fragment, true, false, "PersonalisedItem", fragment.IsFullScreen);
        });
    }

    /// <summary>
    /// IsHelpPage is passed through with the page id. The same fragment type is used by the help
    /// and sizing guide paths below.
    /// </summary>
    void CMSStorefrontSelectedMessageReceived(CMSStorefrontSelectedMessage message)
    {
        RunOnUiThread(() =>
        {
            navigationBarFragment.ClearSelection();
            var cmsStorefrontFragment = new CMSStorefrontFragment(message.PageId, message.IsHelpPage);
            Navigate(cmsStorefrontFragment, true, false, "CMSStorefrontFragment", cmsStorefrontFragment.IsFullScreen);
        });
    }

    /// <summary>
    /// A null message and a message without a department both clear the highlight, because each one
    /// leads to UpdateNavigationHighlight(null).
    /// </summary>
    protected void NavigationHighlightMessageReceived(NavigationHighlightMessage message)
    {
        RunOnUiThread(() =>
        {
            if (message?.HighlightedDepartment != null)
            {
                navigationBarFragment?.UpdateNavigationHighlight(message.HighlightedDepartment);
            }
            else
            {
                navigationBarFragment?.UpdateNavigationHighlight(null);
            }
        });
    }

    /// <summary>
    /// Closes both drawers when either one is open. This does not run through RunOnUiThread.
    /// </summary>
    protected void ShoppingBagCategorySelectedMessageReceived(ShoppingBagCategorySelectedMessage message)
    {
        if (drawerLayout.IsDrawerOpen((int)GravityFlags.Start) || drawerLayout.IsDrawerOpen((int)GravityFlags.End))
        {
            drawerLayout.CloseDrawers();
        }
    }

    /// <summary>
    /// Closes the start drawer so the two drawers are not open together, sets drawerOpening before
    /// opening the end drawer, then asks the bag fragment to reload its items.
    /// </summary>
    protected void ShoppingBagMessageReceived(ShoppingBagMessage message)
    {
        RunOnUiThread(() =>
        {
            navigationBarFragment?.ClearSelection();
            if (drawerLayout.IsDrawerOpen((int)GravityFlags.Start))
                drawerLayout.CloseDrawer((int)GravityFlags.Start);

            drawerOpening = true;
            drawerLayout.OpenDrawer((int)GravityFlags.End);
            shoppingBagPhoneFragment.UpdateBagItems();
        });
    }

    //Close the account page before open the shopping bag page
    public void RemoveFragmentFromView(string name)
    {
        // Each fragment whose tag equals name is removed, and the back stack is popped once for
        // each match: two matching fragments give two pops.
        var allFragments = SupportFragmentManager;
        if (allFragments != null)
        {
            foreach(var fragment in allFragments.Fragments)
            {
                // A null fragment or a null tag counts as an empty tag, so an empty name matches
                // untagged fragments.
                if ((fragment?.Tag ?? "") == name)
                {
                    FragmentTransaction trans = allFragments.BeginTransaction();
                    trans.Remove(fragment);
                    trans.Commit();
                    allFragments.PopBackStack();
                }
            }
        }
   
    }

    /// <summary>
    /// Tracks the cart screen, removes the account page, then opens the end drawer. Unlike
    /// ShoppingBagMessageReceived it does not call UpdateBagItems.
    /// </summary>
    protected void ViewShoppingBagMessageReceived(AlmeTix.Shared.Messages.ViewShoppingBagMessage message)
    {
        RunOnUiThread(() =>
        {
            AnalyticsService.TrackScreenName("Cart", "Cart", null);
            RemoveFragmentFromView("MyAccountFragment");
            navigationBarFragment?.ClearSelection();
            if (drawerLayout.IsDrawerOpen((int)GravityFlags.Start))
                drawerLayout.CloseDrawer((int)GravityFlags.Start);

            drawerOpening = true;
            drawerLayout.OpenDrawer((int)GravityFlags.End);
        });
        // This runs on the calling thread, outside the UI lambda, so ScrollItem can be set before
        // the drawer is actually opened.
        ShoppingBagViewModel shoppingBagViewModel = Ioc.Default.GetRequiredService<ShoppingBagViewModel>();
        if (shoppingBagViewModel != null)
            shoppingBagViewModel.ScrollItem = message.Item;
    }

    /// <summary>
    /// The close callback goes back one step and then clears the toolbar title that this page set
    /// through TitleText.
    /// </summary>
    protected void CheckoutMessageReceived(CheckoutMessage message)
    {
        RunOnUiThread(() =>
        {
            var fragment = new CheckoutPhoneWebFragment();
            fragment.CloseCallback = () =>
            {
                OnBackPressed();
                RemoveToolbarTitleText();
            };
            fragment.TitleText = "Checkout".Translate();
            Navigate(fragment, true, false, "CheckOut", true);
        });
    }

    /// <summary>
    /// The store locator fragment is built through the service provider, so its dependencies are
    /// supplied by the container.
    /// </summary>
    protected void StoreLocatorMessageReceived(StoreLocatorMessage message)
    {
        RunOnUiThread(() =>
        {
            navigationBarFragment?.ClearSelection();
            var fragment = _serviceProvider.Construct<StoreLocatorPhoneFragment>();
            Navigate(fragment, true, false, "StoreLocator");
        });
    }

    protected void HelpMessageReceived(HelpMessage message)
    {
        // The comparison ignores case, so "GB" and "gb" both take the in-app path. A null session
        // or country gives null, which is not equal, so the browser path is taken.
        if (!string.Equals(ClientSession.Current?.Country?.CountryCode, "gb", StringComparison.OrdinalIgnoreCase))
        {
            navigationBarFragment.ClearSelection();
            RunOnUiThread(() =>
            {
                Alert.Show("You are leaving Next app".Translate(), " To view the content you selected, we will link you to Next's help and search page in your web browser. When you are ready to return to the Next app, come back and tap Shop on the menu bar below.".Translate(), true, yes =>
                {
                    if (yes)
                    {
                        // The search term is added to the URL exactly as given: WebRootUrl
                        // followed by "Help/searchresults?searchterm=" and the help id.
                        var uri = Android.Net.Uri.Parse(ClientSession.Current.AppConfig.WebRootUrl + "Help/searchresults?searchterm=" + message.SelectedHelpId);
                        var intent = new Intent(Intent.ActionView, uri);
                        StartActivity(intent);
                    }
                });

                // This is published as soon as the alert is shown, without waiting for the user's
                // answer.
                MessengerHub.PublishAsync(new MyAccountMessage(MyAccountMessageInstruction.Close));
            });
        }
        else {
            RunOnUiThread(() =>
            {
                // The help page is built from the Zendesk URL with IsHelpPage true, forced to full
                // screen, and pushed without a tag.
                var fragment = new CMSStorefrontFragment(_zendeskUrlProvider.GetZendeskUrl(), true);
                navigationBarFragment.ClearSelection();
                fragment.IsFullScreen = true;
                Navigate(fragment, true, false, null, fragment.IsFullScreen);
            });
        }
    }

    void ZendeskMessageReceived(AlmeTix.Shared.Messages.ZendeskHelpPageSelectedMessage message)
    {
        RunOnUiThread(() =>
        {
            // The message URL is used unless it is null or empty, in which case the provider's
            // Zendesk URL is used. The close callback goes back one step.
            var fragment = new BaseWebFragment(string.IsNullOrEmpty(message.Url) ? _zendeskUrlProvider.GetZendeskUrl() : message.Url, null, new ZendeskWebViewClient());
            fragment.CloseCallback += () =>
            {
                OnBackPressed();
            };
            fragment.IsFullScreen = true;
            Navigate(fragment, true, false, null, true);
        });
    }

    protected void CloseDrawers()
    {
        drawerLayout.CloseDrawers();
    }

    /// <summary>
    /// Right-to-left languages put the code first. With version name 1.2 and code 34, this gives
    /// "(34) 1.2" instead of "1.2 (34)". A null session, country or language counts as
    /// left-to-right.
    /// </summary>
    string GetVersionNumber()
    {
        string currentVersionNumber;

        if (TelmeZo.Models.ClientSession.Current?.Country?.SelectedLanguage?.IsRightToLeft == true)
            currentVersionNumber = "(" + PackageManager.GetPackageInfo(PackageName, PackageInfoFlags.Activities).VersionCode + ") " + PackageManager.GetPackageInfo(PackageName, PackageInfoFlags.Activities).VersionName;
        else
            currentVersionNumber = PackageManager.GetPackageInfo(PackageName, PackageInfoFlags.Activities).VersionName + " (" + PackageManager.GetPackageInfo(PackageName, PackageInfoFlags.Activities).VersionCode + ")";

        return currentVersionNumber;
    }

    /// <summary>
    /// A URL that does not start with "http" is treated as relative and prefixed with WebRootUrl,
    /// so "Help/x" becomes WebRootUrl plus "Help/x". URLs starting with "https" are left unchanged.
    /// </summary>
    public void LaunchLinkExternally(string url)
    {
        if (!url.StartsWith("http"))
        {
            string baseURL = ClientSession.Current.AppConfig.WebRootUrl;
            url = baseURL + url;
        }

        var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
        alert.SetNegativeButton(Resource.String.cancel, (senderAlert, args) => { });

        // The browser is opened only after the user confirms. When no app can handle the intent, a
        // short toast is shown instead of crashing.
        alert.SetPositiveButton(Resource.String.ok, (senderAlert, args) =>
        {
            try
            {
                var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                Android.Widget.Toast.MakeText(this, "No application can handle this request. Please install a web browser.".Translate(), Android.Widget.ToastLength.Short).Show();
            }
        });

        alert.SetTitle(Resource.String.Help_ExternalLinkDialogTitle);
        alert.SetMessage(Resource.String.Help_ExternalLinkDialogMessage);
        alert.Show();
    }

    /// <summary>
    /// A null intent is replaced with an empty one before the call. If no activity can handle it, a
    /// HomeMessage is published instead of letting the exception escape.
    /// </summary>
    public override void StartActivityForResult(Intent intent, int requestCode)
    {
        if (intent == null)
            intent = new Intent();

        try
        {
            base.StartActivityForResult(intent, requestCode);
        }
        catch (ActivityNotFoundException ex)
        {
            MessengerHub.PublishAsync(new HomeMessage());
        }
    }

    /// <summary>
    /// ShowBoth tries the new guide and falls back to the legacy one, ShowLegacy opens the legacy
    /// one, and ShowNewDesign shows an error page if the new guide fails. Any other value opens
    /// nothing. The launch helpers are async void, so ClearSelection runs before their fetches
    /// finish.
    /// </summary>
    protected void SizingGuideSelectedMessageReceived(AlmeTix.Shared.Messages.SizingGuideSelectedMessage message)
    {
        RunOnUiThread(() =>
        {
            switch (message.Visibility)
            {
                case SizingGuideVisibility.ShowBoth:
                    LaunchNewFallbackToLegacy(message);
                    break;
                case SizingGuideVisibility.ShowLegacy:
                    LaunchLegacySizingGuide(message);
                    break;
                case SizingGuideVisibility.ShowNewDesign:
                    LaunchNewFallbackToError(message);
                    break;
            }

            navigationBarFragment.ClearSelection();
        });
    }

    /// <summary>
    /// The error flag is true when the guide is null or not Valid, and the possibly null guide is
    /// still passed to the factory. The item code is sent unchanged, without the dash removal used
    /// by the ShowBoth path.
    /// </summary>
    private async void LaunchNewFallbackToError(AlmeTix.Shared.Messages.SizingGuideSelectedMessage message)
    {
        var sizingGuide = await FetchSizingGuide(message);
        LaunchNewSizingGuide(sizingGuide, message.ItemCode, !(sizingGuide?.Valid ?? false));
    }

    private async Task<AlmeTix.Shared.Models.SizeGuide.SizingGuide?> FetchSizingGuide(AlmeTix.Shared.Messages.SizingGuideSelectedMessage message)
    {
        return await _catalogueService.GetSizingGuide(message.ItemCode);
    }

    /// <summary>
    /// When the storefront fallback is on, a "sizeguide" help storefront message is published.
    /// Otherwise the web fragment is kept in sizingGuideWebFragment, given the target department,
    /// and shown in an animated dialog that its close callback dismisses.
    /// </summary>
    private void LaunchLegacySizingGuide(AlmeTix.Shared.Messages.SizingGuideSelectedMessage obj)
    {
        if (_valueProvider.UseSizingGuideStorefrontFallback)
        {
            MessengerHub.PublishAsync(new CMSStorefrontSelectedMessage() { PageId = "sizeguide", IsHelpPage = true });
        }
        else
        {
            sizingGuideWebFragment = _serviceProvider.Construct<PhoneSizingGuideWebFragment>();
            sizingGuideWebFragment.IsFullScreen = true;
            sizingGuideWebFragment.ViewModel.TargetDept = obj.TargetDept;
            var sizingGuideDialog = new Next.Droid.Platform.Dialogs.AnimatedDialog(sizingGuideWebFragment);
            sizingGuideWebFragment.CloseCallback = () =>
            {
                sizingGuideDialog.ClosePopup();
            };

            sizingGuideDialog.Show(SupportFragmentManager, "SelectSizeGuidePopup");
        }
    }

    /// <summary>
    /// After navigating, the loading spinner is removed from the overlay layout.
    /// </summary>
    private void LaunchNewSizingGuide(AlmeTix.Shared.Models.SizeGuide.SizingGuide? result, string itemNumber, bool error = false)
    {
        var fragment = _sizingGuideFragmentFactory.GetSizingGuideFragment(result, itemNumber, error);
        Navigate(fragment, true, false, "PhoneSizingGuideFragment");

        overlayLayout.RemoveView(nextLoadingSpinner);
    }

    /// <summary>
    /// The fetch uses the dash-removed code, but the fragment gets the original ItemCode. A null or
    /// invalid result falls back to the legacy guide instead of an error page.
    /// </summary>
    private async void LaunchNewFallbackToLegacy(AlmeTix.Shared.Messages.SizingGuideSelectedMessage message)
    {
        //Attempt dash removed
        string attemptRemoveDash = _itemCodeFormatProvider.RemoveDashesInItemCode(message.ItemCode);
        var sizingGuide = await _catalogueService.GetSizingGuide(attemptRemoveDash);

        if (sizingGuide?.Valid ?? false)
        {
            LaunchNewSizingGuide(sizingGuide, message.ItemCode);
        }
        else
        {
            LaunchLegacySizingGuide(message);
        }
    }

    /// <summary>
    /// The continuation publishes a result message only when the task completed without fault,
    /// carrying the result together with the original message. A faulted task publishes nothing.
    /// </summary>
    protected virtual void AddNotificationMessageReceived(AddNotificationMessage msg)
    {
        AlmeTix.Shared.Infrastructure.TaskRunner.RunSafe
        (
            _trackingService.AddNotification(msg.NotificationMessage).ContinueWith(res =>
            {
                if (res.IsCompleted && !res.IsFaulted)
                {
                    MessengerHub.PublishAsync(new AddNotificationResultMessage(res.Result, msg));
                }
            })
        ).ConfigureAwait(false);
    }
}
