/*
 * Builds and drives the app's navigation drawer: it wires the drawer layout, its toggle and a
 * RecyclerView list, then turns menu taps into messenger-hub messages, analytics events or
 * activity launches. The menu list comes from BuildDrawerMenuItems, whose entries depend on
 * feature flags, keychain sign-in state, the client country and the notification permission. The
 * constructor builds that list for the adapter. RebuildDrawerMenuItems and UpdateNavigationDrawer
 * later regenerate it when those inputs change. Each menu entry carries one of two handlers, one
 * that only closes the drawer and one that switches on the item id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

using AndroidX.AppCompat.App;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.App;
using AndroidX.Core.View;
using AndroidX.DrawerLayout.Widget;
using AndroidX.RecyclerView.Widget;

using TinyMessenger;

using AlmeTix.Shared.AppReviewService;
using AlmeTix.Shared.BloomreachPixel;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.International;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

using Next.Droid.Widget;
using TelmeZo.Messages;
using TelmeZo.Messages.Braritra;

using TelmeZo.Enumerations.Braritra;

using Xamarin.Essentials;

namespace Next.Droid.UIControllers
{
    /// <summary>
    /// Derives from Java.Lang.Object so the instance can be handed to Android as a Java click
    /// listener.
    /// </summary>
    public class MenuDrawerUIController : Java.Lang.Object, View.IOnClickListener
    {
        private readonly Context _context;
        private readonly AppCompatActivity _activity;

        private readonly NextDrawerLayout _drawerLayout;
        private readonly ActionBarDrawerToggle _drawerToggle;
        private readonly ConstraintLayout _startBurgerMenuConstraintLayout;
        private readonly RecyclerView _drawerListView;
        private readonly NavigationDrawerAdapter _drawerAdapter;
        private readonly IClientSession _clientSession;
        private readonly IAnalyticsService _analyticsService;
        private readonly ITranslationProvider _translationProvider;
        private readonly IFeatureService _featureService;
        private readonly IAppValueProvider _valueProvider;
        private readonly IKeychainService _keychainService;
        private readonly IStringProvider _stringProvider;
        private readonly ITinyMessengerHub _messengerHub;
        private readonly IAppReviewService _appReviewService;

        /// <summary>
        /// Reports only the drawer anchored at the End edge, the same edge OpenDrawer uses; a
        /// missing layout reads as closed.
        /// </summary>
        public bool IsDrawerOpen => _drawerLayout?.IsDrawerOpen(GravityCompat.End) ?? false;
        public bool DrawerIndicatorEnabled { get => _drawerToggle.DrawerIndicatorEnabled; set => _drawerToggle.DrawerIndicatorEnabled = value; }

        public MenuDrawerUIController(AppCompatActivity activity, Context context, IClientSession clientSession, IAnalyticsService analyticsService, ITranslationProvider translationProvider, IFeatureService featureService, IAppValueProvider valueProvider, IKeychainService keychainService, IStringProvider stringProvider, ITinyMessengerHub messengerHub, IAppReviewService appReviewService)
        {
            _context = context;
            _activity = activity;
            _clientSession = clientSession;
            _analyticsService = analyticsService;
            _translationProvider = translationProvider;
            _featureService = featureService;
            _valueProvider = valueProvider;
            _keychainService = keychainService;
            _stringProvider = stringProvider;
            _messengerHub = messengerHub;
            _appReviewService = appReviewService;

            // The toggle is registered as a drawer listener so its indicator follows slide events.
            // SyncState then matches the indicator to the drawer's current open or closed state.
            _drawerLayout = activity?.FindViewById<NextDrawerLayout>(Resource.Id.DrawerLayout);
            _drawerToggle = new ActionBarDrawerToggle(activity, _drawerLayout, Resource.String.drawerOpenText, Resource.String.drawerCloseText);
            _drawerLayout.AddDrawerListener(_drawerToggle);
            _drawerLayout.DrawerOpened += DrawerListView_OnDrawerOpened;
            _drawerLayout.DrawerStateChanged += DrawerListView_DrawerStateChanged;
            _drawerToggle.SyncState();

            // This controller is the click listener for the burger-menu area; OnClick decides what
            // a click does.
            _startBurgerMenuConstraintLayout = activity.FindViewById<ConstraintLayout>(Resource.Id.BurgerMenuConstraintLayout);
            _startBurgerMenuConstraintLayout.SetOnClickListener(this);

            BuildDrawerMenuItems();

            // The adapter holds its own list built here. Later rebuilds assign a new list to the
            // adapter's menuItems field instead of recreating the adapter.
            _drawerListView = activity.FindViewById<RecyclerView>(Resource.Id.DrawerListView);
            _drawerAdapter = new NavigationDrawerAdapter(BuildDrawerMenuItems());
            _drawerListView.SetAdapter(_drawerAdapter);
            _drawerListView.SetLayoutManager(new LinearLayoutManager(context, LinearLayoutManager.Vertical, false));
        }

        /// <summary>
        /// Produces the menu in a fixed order: header and country first, then optional feature
        /// entries, then help, legal, rate and settings entries. For example, with every feature
        /// flag off and notifications already allowed, the result is eight items: Menu, Country /
        /// Region, FAQs, Terms &amp; Conditions, Cookies &amp; Privacy Policy, Contact Us,
        /// rate-this-app and App Settings. Only the header uses the close-drawer handler; every
        /// other item uses DrawerListView_OnMenuItemSelected.
        /// </summary>
        private List<NavigationDrawerMenuItem> BuildDrawerMenuItems()
        {
            var menuItems = new List<NavigationDrawerMenuItem>
            {
                new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.Header, _translationProvider.Translate("Menu"), Resource.Layout.NavigationMenuHeaderItem, DrawerListView_OnMenuCloseDrawerClicked, 0, null, "MenuElement"),
                new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.CountryRegion, _translationProvider.Translate("Country / Region"), Resource.Layout.NavigationMenuItemWithImage, DrawerListView_OnMenuItemSelected, 0, _clientSession.Country?.FlagImgUrl, "CountryRegionElement"),
            };

            // The push entry is offered only while notifications are not allowed, so it disappears
            // on the next rebuild once the user enables them.
            if (_featureService.IsFeatureActive("pushnotificationssetting") && CurrentPermissionStatus() != Permission.Granted)
            {
                menuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.PushNotifications,
                    _translationProvider.Translate("Enable Push Notifications"),
                    Resource.Layout.NavigationMenuItemWithImage,
                    DrawerListView_OnMenuItemSelected,
                    Resource.Drawable.icon_notification,
                    null,
                    "PushNotificationsElement"));
            }

            if (_featureService.IsFeatureActive("OrderTracking"))
            {
                menuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.OrderTracking, _translationProvider.Translate("Order Tracking"), Resource.Layout.NavigationMenuItemWithImage, DrawerListView_OnMenuItemSelected, Resource.Drawable.main_more_tracking, null, "OrderTrackingElement"));
            }

            if (_featureService.IsFeatureActive("StoreLocator"))
            {
                menuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.StoreLocator, _translationProvider.Translate("Store Locator"), Resource.Layout.NavigationMenuItemWithImage, DrawerListView_OnMenuItemSelected, Resource.Drawable.store_locator_new, null, "StoreLocatorElement"));
            }

            if (_featureService.IsFeatureActive("BarcodeScanner"))
            {
                menuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.BarcodeScanner, _translationProvider.Translate("Barcode Scanner"), Resource.Layout.NavigationMenuItemWithImage, DrawerListView_OnMenuItemSelected, Resource.Drawable.icon_barcode_scanner, null, "BarcodeScannerElement"));
            }

            // Needs the feature flag plus both a PIN set and a signed-in user in the keychain;
            // losing either one drops the entry on the next rebuild.
            if (_featureService.IsFeatureActive("BrariTra") && _keychainService.PinEnabled && _keychainService.BrariTraUserSignedIn)
            {
                menuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.ChangePin, _translationProvider.Translate("Change Braritra Pin"), Resource.Layout.NavigationMenuItemWithImage, DrawerListView_OnMenuItemSelected, Resource.Drawable.NavigationMenuItemDrawable, null, "BraritraPinElement"));
            }

            // The ZendeskHelpPage flag swaps FAQs for a single Help entry and, further down, also
            // drops Contact Us. With the flag on, the eight-item example above becomes seven: Help
            // takes the place of FAQs, and Contact Us is gone.
            if (_featureService.IsFeatureActive("ZendeskHelpPage"))
            {
                menuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.Help, _translationProvider.Translate("Help"), Resource.Layout.NavigationMenuItem, DrawerListView_OnMenuItemSelected, 0, null, "HelpElement"));
            }
            else
            {
                menuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.HelpFaq, _translationProvider.Translate("FAQs"), Resource.Layout.NavigationMenuItem, DrawerListView_OnMenuItemSelected, 0, null, "FAQElement") { ContentDescription = _translationProvider.Translate("Frequently asked questions") });
            }
            menuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.HelpTermsAndConditions, _translationProvider.Translate("Terms & Conditions"), Resource.Layout.NavigationMenuItem, DrawerListView_OnMenuItemSelected, 0, null, "TermsConditionsElement"));
            menuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.HelpSecurityAndPrivacyPolicy, _translationProvider.Translate("Cookies & Privacy Policy"), Resource.Layout.NavigationMenuItem, DrawerListView_OnMenuItemSelected, 0, null, "CookiesPrivacyPolicyElement"));

            if (!_featureService.IsFeatureActive("ZendeskHelpPage"))
            {
                menuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.HelpContactUs, _translationProvider.Translate("Contact Us"), Resource.Layout.NavigationMenuItem, DrawerListView_OnMenuItemSelected, 0, null, "ContactUsElement"));
            }
            // The label comes from the string provider rather than the translation provider, so it
            // carries the version text.
            menuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.RateThisApp, _stringProvider.GetRateThisAppWithVersionText(), Resource.Layout.NavigationMenuItem, DrawerListView_OnMenuItemSelected, 0, null, "RateAppElement"));
            menuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.AppSettings, _translationProvider.Translate("App Settings"), Resource.Layout.NavigationMenuItem, DrawerListView_OnMenuItemSelected, 0, null, "AppSettingsElement"));

            return menuItems;
        }

        protected void DrawerListView_OnMenuCloseDrawerClicked(NavigationDrawerMenuItem menuItem)
        {
            CloseDrawer();
        }

        /// <summary>
        /// The drawer is closed before any action. Most cases publish a message on the hub without
        /// awaiting it and then log a Firebase event; ids not listed, such as Header, only close
        /// the drawer.
        /// </summary>
        protected void DrawerListView_OnMenuItemSelected(NavigationDrawerMenuItem menuItem)
        {
            _drawerLayout.CloseDrawers();

            switch (menuItem.Id)
            {
                case NavigationDrawerMenuItem.ItemId.BarcodeScanner:
                    _messengerHub.PublishAsync(new BarcodeScannerMessage());
                    _analyticsService.SendEventToFirebase("settings", "popover_links", "Barcode Scanner");
                    break;
                case NavigationDrawerMenuItem.ItemId.StoreLocator:
                    _messengerHub.PublishAsync(new StoreLocatorMessage());
                    _analyticsService.SendEventToFirebase("settings", "popover_links", "Store Locator");
                    break;
                case NavigationDrawerMenuItem.ItemId.PushNotifications:
                    _messengerHub.PublishAsync(new OnboardingMessage());
                    _analyticsService.SendEventToFirebase("settings", "popover_links", "Enable Push Notifications");
                    break;
                // This case logs no analytics event and asks for the PIN screen in update mode.
                case NavigationDrawerMenuItem.ItemId.ChangePin:
                    CloseDrawer();
                    _messengerHub.PublishAsync(new PinEntryMessage { PresentationStyle = PinEntryPresentationStyle.Update });
                    break;
                case NavigationDrawerMenuItem.ItemId.HelpContactUs:
                    _messengerHub.PublishAsync(new HelpMessage("contact-us"));
                    _analyticsService.SendEventToFirebase("settings", "popover_links", "Contact Us");
                    break;
                case NavigationDrawerMenuItem.ItemId.HelpFaq:
                    _messengerHub.PublishAsync(new HelpMessage("faq"));
                    _analyticsService.SendEventToFirebase("settings", "popover_links", "FAQ");
                    break;
                case NavigationDrawerMenuItem.ItemId.Help:
                    _messengerHub.PublishAsync(new ZendeskHelpPageSelectedMessage(""));
                    _analyticsService.SendEventToFirebase("settings", "popover_links", "Help");
                    break;
                case NavigationDrawerMenuItem.ItemId.HelpSecurityAndPrivacyPolicy:
                    _messengerHub.PublishAsync(new HelpMessage("cookies-and-privacy-policy"));
                    _analyticsService.SendEventToFirebase("settings", "popover_links", "Privacy Policy");
                    break;
                case NavigationDrawerMenuItem.ItemId.HelpTermsAndConditions:
                    _messengerHub.PublishAsync(new HelpMessage("terms-and-conditions"));
                    _analyticsService.SendEventToFirebase("settings", "popover_links", "Terms & Conditions");
                    break;
                case NavigationDrawerMenuItem.ItemId.AppSettings:
                    // The settings result comes back to the hosting activity's OnActivityResult
                    // under request code 113.
                    _activity.StartActivityForResult(new Intent(_context, typeof(SettingsActivity)), 113);
                    _analyticsService.SendEventToFirebase("settings", "popover_links", "App Settings");
                    break;
                case NavigationDrawerMenuItem.ItemId.RateThisApp:
                    _analyticsService.SendEventToFirebase("settings", "popover_links", "Rate This App");
                    // The review request is started without awaiting it, so the handler returns at
                    // once.
                    _appReviewService.RequestReviewAsync(true).FireAndForget(null, nameof(DrawerListView_OnMenuItemSelected));
                    break;
                case NavigationDrawerMenuItem.ItemId.CountryRegion:
                    _messengerHub.PublishAsync(new SelectedCountryInfoMessage());
                    _analyticsService.SendEventToFirebase("header", "country_select_open", "open");
                    break;
                case NavigationDrawerMenuItem.ItemId.OrderTracking:
                    _messengerHub.PublishAsync(new OrderTrackingMessage());
                    _analyticsService.SendEventToFirebase("header", "nav_quicklink_name", "order tracking");
                    break;
            }
        }

        /// <summary>
        /// Reduces notification state to Granted or Denied; no other Permission value is returned.
        /// </summary>
        private Permission CurrentPermissionStatus()
        {
            // On SDK 26 and above the platform NotificationManager is asked directly.
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                var manager = (NotificationManager)_context.GetSystemService(Context.NotificationService);
                if (manager != null)
                {
                    return manager.AreNotificationsEnabled() ? Permission.Granted : Permission.Denied;
                }
            }

            // Used below SDK 26, or when the system service comes back null.
            return NotificationManagerCompat.From(_context).AreNotificationsEnabled() ? Permission.Granted : Permission.Denied;
        }

        /// <summary>
        /// Sends a pixel-tracking event tagged "navigationdrawer" every time the drawer finishes
        /// opening.
        /// </summary>
        private void DrawerListView_OnDrawerOpened(object sender, DrawerLayout.DrawerOpenedEventArgs e)
        {
            var pixelTrackData = new PixelTrackData(PixelTrackType.EventTracking, true, string.Empty, "navigationdrawer");
            _analyticsService.PixelSearchTrack(pixelTrackData);
        }

        /// <summary>
        /// Always replaces the list and redraws on the calling thread, even when nothing changed.
        /// </summary>
        public void RebuildDrawerMenuItems()
        {
            _drawerAdapter.menuItems = BuildDrawerMenuItems();
            _drawerAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Fires only when a drag or animation settles idle with the Start-edge drawer open.
        /// </summary>
        protected void DrawerListView_DrawerStateChanged(object sender, DrawerLayout.DrawerStateChangedEventArgs e)
        {
            if (e.NewState == DrawerLayout.StateIdle && _drawerLayout.IsDrawerOpen(GravityCompat.Start))
            {
                _analyticsService.SendEventToFirebase("screen_element", "screen_element", "Main Menu");
            }
        }

        /// <summary>
        /// A rebuild that yields an equal sequence, compared item by item using the items' own
        /// equality, leaves the adapter untouched. Only a change swaps the list and posts the
        /// redraw to the UI thread.
        /// </summary>
        public void UpdateNavigationDrawer()
        {
            var newNavMenuItems = BuildDrawerMenuItems();
            if (!newNavMenuItems.SequenceEqual(_drawerAdapter.menuItems))
            {
                _drawerAdapter.menuItems = newNavMenuItems;
                _activity.RunOnUiThread(() =>
                {
                    _drawerAdapter.NotifyDataSetChanged();
                });
            }
        }

        /// <summary>
        /// Realigns the toggle's indicator with the drawer's current open or closed state.
        /// </summary>
        public void SyncDrawerState()
        {
            _drawerToggle.SyncState();
        }

        public void OpenDrawer()
        {
            _drawerLayout?.OpenDrawer(GravityCompat.End);
        }
        public void CloseDrawer()
        {
            _drawerLayout?.CloseDrawers();
        }

        /// <summary>
        /// Both the burger-menu area and the close button only close the drawer; clicks from any
        /// other view are ignored.
        /// </summary>
        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.BurgerMenuConstraintLayout || v.Id == Resource.Id.closeMenuBtn)
            {
                CloseDrawer();
            }
        }

    }
}
