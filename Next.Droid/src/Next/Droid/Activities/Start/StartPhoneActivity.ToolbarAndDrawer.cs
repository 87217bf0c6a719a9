/*
 * Builds the activity's custom action-bar content and its left navigation drawer, and keeps both
 * in step with the current client session. InitSupportActionBar inflates the toolbar layout,
 * styles it from the "AppHeaderView" style, and wires tap handlers that publish messages and send
 * analytics events. It then refreshes the BrariTra and order-tracking buttons, which take turns
 * through the shared orderTrackingDisplayOnNavBar field. InitDrawer builds the ordered menu list
 * and hands it to a NavigationDrawerAdapter. Later methods edit that adapter's list and refresh
 * it, so InitDrawer must run before they do.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Android.Services.Interfaces;
using AlmeTix.Android.Views.Interfaces;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.Analytics;
using AlmeTix.Shared.Messages.Favourites;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using AndroidX.Activity;
using Next.Droid.Fragments;
using Next.Droid.Fragments.BrariTra;
using Xamarin.Forms.Platform.Android;
using View = Android.Views.View;
using AndroidToggle = AndroidX.AppCompat.Widget.SwitchCompat;
using AndroidX.DrawerLayout.Widget;
using TelmeZo.Enumerations.Braritra;
using TelmeZo.Messages.Braritra;
using Android.Views.InputMethods;
using TelmeZo.Services;
using TelmeZo.Extensions;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.Core.Widget;
using TelmeZo.Messages;
using TelmeZo.Models;
using AndroidX.ConstraintLayout.Widget;
using AlmeTix.Shared.Extensions;
using Next.Droid.Widget;
using Next.Droid.Fragments.Favourites.Phone;
using ImageButton = Android.Widget.ImageButton;

namespace Next.Droid.Activities.Start
{
    public partial class StartPhoneActivity : StartBaseActivity, IToolbarUIController, View.IOnClickListener
    {
        /// <summary>
        /// Fills the toolbar view fields that the visibility and favourites methods below read
        /// without null checks, so it must run before any of them. It needs SupportActionBar to
        /// exist already.
        /// </summary>
        protected void InitSupportActionBar()
        {
            //Inflate custom layout for toolbar
            View toolbarView = LayoutInflater.From(this).Inflate(Resource.Layout.ToolbarContentView, null);
            // Full width and wrap-content height, so the custom view spans the whole bar.
            SupportActionBar.SetCustomView(toolbarView, new AndroidX.AppCompat.App.ActionBar.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(true);
            // Without the custom-display flag the inflated toolbarView would not be shown at all.
            SupportActionBar.SetDisplayShowCustomEnabled(true);

            // The title is looked up through the activity rather than through toolbarView. Once
            // the custom view is attached on the lines above, this lookup can reach it.
            ToolbarTitleText = FindViewById<TextView>(Resource.Id.ToolbarTitleText);
            bagItemCountTextView = toolbarView.FindViewById<TextView>(Resource.Id.bagItemCountTextView);
            viewBagLoadingSpinner = toolbarView.FindViewById<View>(Resource.Id.viewBagLoadingSpinner);
            logoImageView = toolbarView.FindViewById(Resource.Id.logoImageView) as ImageView;
            searchImageButton = toolbarView.FindViewById(Resource.Id.searchImageButton) as ImageButton;
            bagImageButton = toolbarView.FindViewById(Resource.Id.bagImageButton) as ImageButton;
            FavouritesImageButton = toolbarView.FindViewById(Resource.Id.FavouritesImageButton) as ImageButton;
            TrackOrdersButton = toolbarView.FindViewById(Resource.Id.orderTrackingIconImageView) as ImageButton;
            BrariTraButton = toolbarView.FindViewById(Resource.Id.BrariTraImageButton) as ImageButton;
            BrariTraButtonHintOval = toolbarView.FindViewById(Resource.Id.BrariTraButtonHintOval) as ImageView;
            // The same "AppHeaderView" style key is read again in SetToolbarNavigationIconColour
            // and InitDrawer, so all three places use one header style.
            AppHeaderViewStyle appHeaderStyle = _controlStyleProvider.GetStyle<AppHeaderViewStyle>("AppHeaderView");

            if (!string.IsNullOrEmpty(appHeaderStyle.AndroidBagLoadingSpinnerDrawable))
            {
                // The drawable is resolved by name at runtime, so the style string must name a
                // drawable in this package. An unknown name makes GetIdentifier return 0.
                int resourceId = Resources.GetIdentifier(appHeaderStyle.AndroidBagLoadingSpinnerDrawable, "drawable", PackageName);
                viewBagLoadingSpinner.Background = Resources.GetDrawable(resourceId, Theme);
            }

            if (appHeaderStyle.AndroidBagCountTextSize != null)
            {
                // The size is nullable in the style and is only applied when set. The Dip unit
                // scales with screen density but not with the user's font-size setting.
                bagItemCountTextView.SetTextSize(Android.Util.ComplexUnitType.Dip, (float)appHeaderStyle.AndroidBagCountTextSize);
            }

            bagItemCountTextView.SetTypeface(_typefaceProvider.RegularTypeface(), Android.Graphics.TypefaceStyle.Normal);
            bagItemCountTextView.SetTextColor(appHeaderStyle.HeaderForegroundColour.ToAndroid());
            ToolbarTitleText.SetTextColor(appHeaderStyle.HeaderForegroundColour.ToAndroid());

            // The bar and the custom view are painted with the same colour so the area around the
            // custom view matches it.
            SupportActionBar.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(appHeaderStyle.HeaderBackgroundColour.ToAndroid()));
            toolbarView.SetBackgroundColor(appHeaderStyle.HeaderBackgroundColour.ToAndroid());
            searchImageButton.SetImageResource(Resource.Drawable.icon_logo);
            // Sets the starting logo tint. The touch handler below calls the same method to
            // restore the tint after a press.
            SetLogoImageViewTint(appHeaderStyle);

            // The logo size comes from the style in dips and is converted to pixels here, before
            // the view is laid out.
            logoImageView.LayoutParameters.Width = _pixelDipConverter.GetPixelFromDips((float)appHeaderStyle.HeaderLogoSizeInDips.Width);
            logoImageView.LayoutParameters.Height = _pixelDipConverter.GetPixelFromDips((float)appHeaderStyle.HeaderLogoSizeInDips.Height);
            logoImageView!.ContentDescription = _translationProvider.Translate("Home");

            //Right aligns logo icon in toolbar
            if (appHeaderStyle.HeaderLogoAlignment == AppHeaderLogoAlignment.Right)
            {
                // Used as an end margin below, so a right-aligned logo stays 72 dips clear of the
                // parent's end edge.
                int marginEndFromParent = _pixelDipConverter.GetPixelFromDips(72);
                var toolbarConstraintLayout = toolbarView as ConstraintLayout;
                var layoutSet = new ConstraintSet();
                // Cloning copies the constraints the layout already has. Only the logo's
                // constraints are then replaced, and the other children keep their positions.
                layoutSet.Clone(toolbarConstraintLayout);

                // The logo is taken out of any chains first, so the new parent connections are not
                // overridden by chain placement.
                layoutSet.RemoveFromHorizontalChain(Resource.Id.logoImageView);
                layoutSet.RemoveFromVerticalChain(Resource.Id.logoImageView);

                layoutSet.Connect(Resource.Id.logoImageView, ConstraintSet.Start, ConstraintSet.ParentId, ConstraintSet.Start);
                // With both horizontal sides tied to the parent, the logo sits between the
                // parent's start and a point 72 dips before its end, at the layout's horizontal
                // bias. At the default bias of 0.5 in a 360-dip toolbar, the logo's centre is (360
                // - 72) / 2 = 144 dips from the start.
                layoutSet.Connect(Resource.Id.logoImageView, ConstraintSet.End, ConstraintSet.ParentId, ConstraintSet.End, marginEndFromParent);
                layoutSet.Connect(Resource.Id.logoImageView, ConstraintSet.Top, ConstraintSet.ParentId, ConstraintSet.Top);
                layoutSet.Connect(Resource.Id.logoImageView, ConstraintSet.Bottom, ConstraintSet.ParentId, ConstraintSet.Bottom);

                // This writes the set back onto the toolbar. The cast above assumes the inflated
                // root view is a ConstraintLayout.
                layoutSet.ApplyTo(toolbarConstraintLayout);
            }

            logoImageView.SetImageResource(Resource.Drawable.icon_logo);

            // This image replaces the one set on the search button earlier, so the search icon is
            // what is finally shown.
            searchImageButton.SetImageResource(Resource.Drawable.thumbnail_icon_search);
            searchImageButton.SetScaleType(ImageView.ScaleType.Center);

            bagImageButton.SetImageResource(Resource.Drawable.icon_bag);
            bagImageButton.SetScaleType(ImageView.ScaleType.Center);

            searchImageButton!.ContentDescription = "Search".Translate();
            TrackOrdersButton!.ContentDescription = "Track orders".Translate();
            BrariTraButton!.ContentDescription = "Braritra".Translate();

            TrackOrdersButton.SetImageResource(Resource.Drawable.icon_my_preferences);
            TrackOrdersButton.SetScaleType(ImageView.ScaleType.Center);
            // The activity is the click listener here because the class implements
            // View.IOnClickListener, so taps go to its OnClick handler rather than to a lambda.
            TrackOrdersButton.SetOnClickListener(this);

            this.BrariTraButton.Click += (sender, e) =>
            {
                // The soft keyboard is hidden first, so it does not stay open over whatever screen
                // the tap leads to.
                var inputMethodManager = GetSystemService(Context.InputMethodService) as InputMethodManager;
                if (inputMethodManager != null)
                {
                    if (this.CurrentFocus?.WindowToken != null)
                    {
                        inputMethodManager?.HideSoftInputFromWindow(this.CurrentFocus.WindowToken, HideSoftInputFlags.None);
                    }
                }

                // The tap has three outcomes. With a PIN set up, it shows PIN sign-in when the PIN
                // is required, otherwise the card screen. Without a PIN and with the card not yet
                // enabled, it asks first. In every other case it goes straight to BrariTra
                // sign-in.
                if (ClientSession.Current.IsPinEnabled)
                {
                    if (ClientSession.Current.IsPinRequired)
                    {
                        //Show pin entry
                        MessengerHub.PublishAsync(new PinEntryMessage()
                        {
                            PresentationStyle = PinEntryPresentationStyle.SignIn
                        });
                    }
                    else
                    {
                        // The details request is discarded rather than awaited, so navigation to
                        // the card screen happens at once and nothing here sees how the request
                        // ends.
                        _ = ClientSession.Current.GetBrariTraDetails();

                        var fragment = new CardFragment();
                        Navigate(fragment, true, false, "BraritraCardFragment");
                    }
                }
                else if(!KeychainService.CardEnabled)
                {
                    // Confirmation dialog. The No button only closes it, and only Yes leads on to
                    // SignIntoBrariTra.
                    var dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                    dialog.SetNegativeButton("No", (dialogSender, dialogArgs) =>
                    {
                        return;
                    });
                    dialog.SetPositiveButton("Yes", (dialogSender, dialogArgs) =>
                    {
                        SignIntoBrariTra();
                    });
                    dialog.SetTitle("Would you like to enable your card?");
                    dialog.SetMessage("A braritra card may also be posted to your home address if you do not already have one.");
                    dialog.Show();
                }
                else
                {
                    SignIntoBrariTra();
                }

                // Sent on every tap, whichever branch ran, including when the dialog is later
                // dismissed with No.
                AnalyticsService.SendEventToFirebase("header", "nav_quicklink_name", "braritra");
            };

            searchImageButton.Click += (sender, e) =>
            {
                // The keyword search message is started asynchronously without being awaited,
                // while the analytics message is published synchronously.
                _messageService.PublishAsync(new KeywordSearchMessage());
                _messageService.Publish(new AnalyticsMessage("Search"));
                AnalyticsService.SendEventToFirebase(_firebaseStrings.Search, "search_box", "open");
            };

            bagImageButton.Click += (sender, e) =>
            {
                // Taps do nothing unless IsCheckoutEnabled is true.
                if (ClientSession.Current.IsCheckoutEnabled == true)
                {
                    _messageService.PublishAsync(new ShoppingBagMessage());
                }
            };

            logoImageView.Touch += (tSender, tEventArgs) =>
            {
                // Gives press feedback: the logo turns grey on touch down, and its normal tint
                // comes back on release or cancel through the style captured from the enclosing
                // method.
                switch (tEventArgs.Event.Action)
                {
                    case MotionEventActions.Down:
                        logoImageView.SetColorFilter(_headerLogoGreyColor);
                        break;
                    case MotionEventActions.Up:
                    case MotionEventActions.Cancel:
                        SetLogoImageViewTint(appHeaderStyle);
                        break;
                }

                // Leaving the event unhandled lets the touch carry on to the click handling, so
                // the Click handler below still runs after the tint change.
                tEventArgs.Handled = false;
            };

            logoImageView.Click += (sender, e) =>
            {
                _messageService.PublishAsync(new HomeMessage());
                // The bottom navigation fragment may not exist yet, hence the null-conditional
                // call.
                navigationBarFragment?.ClearSelection();
                AnalyticsService.SendEventToFirebase("header", "next_icon", "back to homepage");
            };

            // The button is only made visible, and only gets its click handler, when both
            // conditions hold. SetFavouriteIcon checks the same pair before changing the icon.
            if (_featureService.IsAnyFavouritesFeatureActive() && _valueProvider.FavouritesNavIconVisible)
            {
                FavouritesImageButton.Visibility = ViewStates.Visible;
                FavouritesImageButton.Click += FavouritesImageButton_Click;
            }

            // The order matters. UpdateBrariTraButtonVisibility sets orderTrackingDisplayOnNavBar,
            // which UpdateOrderTrackingVisibility reads. Swapped, order tracking would act on the
            // flag's earlier value.
            UpdateBrariTraButtonVisibility();
            UpdateOrderTrackingVisibility(true);
            // Screen readers skip the numeric badge.
            bagItemCountTextView!.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        private void TrackOrderButtonSelected()
        {
            // Like the other publishes in this file, the message is sent without awaiting it.
            MessengerHub.PublishAsync(new OrderTrackingMessage());
            AnalyticsService.SendEventToFirebase("header", "nav_quicklink_name", "order tracking");
        }

        //Changes the logo coloring depending on whether we have a custom tint or not.
        private void SetLogoImageViewTint(AppHeaderViewStyle appHeaderViewStyle)
        {
            // A tint colour from the app config takes precedence over the header style. For
            // example, "#FF0000" there gives the logo a red filter whatever the style's foreground
            // colour is.
            if (!String.IsNullOrEmpty(ClientSession.Current?.AppConfig?.MainLogoTintColour))
            {
                logoImageView.SetColorFilter(Color.FromHex(ClientSession.Current?.AppConfig?.MainLogoTintColour).ToAndroid());
            }
            else
            {
                logoImageView.SetColorFilter(appHeaderViewStyle.HeaderForegroundColour.ToAndroid());
            }
        }

        //This is only left to support our IToolbarUIController interface
        public void UpdateBellButtonVisibility(bool isVisible, bool forceRefresh)
        {
        }

        //This should only be shown when no Braritra Sign In/Sign up nav button is visible - E.g. Somebody has BrariTra, but isn't signed into it yet.
        public void UpdateOrderTrackingVisibility(bool isVisible)
        {
            // Order tracking shows only when UpdateBrariTraButtonVisibility has last hidden the
            // BrariTra button. The two buttons take turns for the same place in the toolbar.
            var dependsOnBrariTraVisibility = orderTrackingDisplayOnNavBar;
            var shouldShowButton = dependsOnBrariTraVisibility && isVisible;
            // With the flag false the button is hidden whatever isVisible says. For example,
            // UpdateOrderTrackingVisibility(true) after the BrariTra button was shown leaves order
            // tracking Gone.
            TrackOrdersButton.Visibility = shouldShowButton ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Passing isVisible as false hides the BrariTra button and sets the order-tracking flag to
        /// true, even when the feature checks pass.
        /// </summary>
        public void UpdateBrariTraButtonVisibility(bool isVisible = true)
        {
            //If this returns null, calls to Any after will evaluate to false and the user is not on
            //FavouritesPhoneFragment screen
            var favouritesFragment = this.SupportFragmentManager.Fragments.OfType<FavouritesPhoneFragment>()
                .FirstOrDefault(x => x != null && x.Tag == "FavouritesPhoneFragment");
            // While a fragment tagged "FavouritesPhoneFragment" is present, the whole update is
            // skipped, so both buttons and the shared flag keep their previous state.
            if (favouritesFragment == null)
            {
                // Each check compares with true, so a missing session, cookie set or keychain
                // counts as false instead of throwing.
                var featureServiceResult = ClientSession.Current?.FeatureIncluded("BrariTra") == true;
                var isNPUiHidden = ClientSession.Current?.AppCookies?.NPUI == true;
                var isUserSignedIn = ClientSession.Current?.keychainService?.BrariTraUserSignedIn == true;
                // The BrariTra button needs the BrariTra feature plus either the NPUI cookie or a
                // signed-in BrariTra user. For example, a user with the feature who is neither
                // signed in nor flagged by the cookie sees order tracking instead.
                var brariTraFeatureActive = featureServiceResult && (isNPUiHidden || isUserSignedIn);
                if (brariTraFeatureActive && isVisible)
                {
                    BrariTraButton.Visibility = ViewStates.Visible;
                    // Showing BrariTra also hides the order-tracking button straight away, without
                    // waiting for UpdateOrderTrackingVisibility.
                    orderTrackingDisplayOnNavBar = false;
                    TrackOrdersButton.Visibility = ViewStates.Gone;

                    if(ClientSession.Current.IsLoggedIn && !Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetBoolean("ToolTipBlobKey", false)) 
                    {
                    }
                }
                else
                {
                    BrariTraButton.Visibility = ViewStates.Gone;
                    orderTrackingDisplayOnNavBar = true;
                    // This branch enables the order-tracking button but does not change its
                    // visibility. It becomes visible only when UpdateOrderTrackingVisibility is
                    // called with true.
                    TrackOrdersButton.Enabled = true;
                }

                // The sizing guide check runs after the branch above, so it hides the BrariTra
                // button even when that branch made it visible. The order-tracking flag is left as
                // the branch set it.
                if (this.SupportFragmentManager.Fragments.Any(x => x.Tag == "PhoneSizingGuideFragment"))
                {
                    BrariTraButton.Visibility = ViewStates.Gone;
                }

            }
        }

        /// <summary>
        /// Starts BrariTra sign-in by publishing a message with a relative sign-in path and
        /// ExistingNPCustomer set. It is used both by the dialog's Yes button and by the direct
        /// branch of the toolbar tap.
        /// </summary>
        private void SignIntoBrariTra()
        {

            // Nothing is published when the BrariTra feature is missing, so the Yes button in the
            // enable-card dialog has no effect in that case.
            if (ClientSession.Current?.FeatureIncluded("BrariTra") == true)
            {
                MessengerHub.PublishAsync(new InitiateBrariTraMessage()
                {
                    TargetURL = "secure/account/myaccount/braritra/signin", ExistingNPCustomer = true
                });
            }
        }

        /// <summary>
        /// Picks the filled icon and the "HasFavourites" tag when the count is above zero. Zero or
        /// a negative count gives the empty icon and "HasNoFavourites". The accessibility text is
        /// the favourites title, " - ", and the matching description.
        /// </summary>
        public void SetFavouriteIcon(int shoppingListItemsCount)
        {
            if (_featureService.IsAnyFavouritesFeatureActive() && _valueProvider.FavouritesNavIconVisible)
            {
                //Due to the rate at which ShoppingListItemsCount gets updated, the MessengerHub gets
                //a little backed up from time to time. So we need to wrap the whole method in a try/catch to prevent
                //the app from crashing.
                try
                {
                    int imageResource;
                    if (shoppingListItemsCount > 0)
                    {
                        imageResource = Resource.Drawable.icon_favourite_has_favourites;
                        FavouritesImageButton.Tag = "HasFavourites";
                        FavouritesImageButton.ContentDescription = _stringProvider.FavouritesTitle + " - " + _stringProvider.FavouritesImageHasFavouritesDescription;
                    }
                    else
                    {
                        imageResource = Resource.Drawable.icon_favourite;
                        FavouritesImageButton.Tag = "HasNoFavourites";
                        FavouritesImageButton.ContentDescription = _stringProvider.FavouritesTitle + " - " + _stringProvider.FavouritesImageHasNoFavouritesDescription;
                    }

                    FavouritesImageButton.SetImageResource(imageResource);
                }
                catch (Exception exception)
                {
                    // The failure is written to the console and tracked with this method's name,
                    // and it is not rethrown. The button keeps whatever icon it had before.
                    Console.WriteLine(exception.Message);
                    _loggingProvider.TrackEvent(nameof(StartPhoneActivity), exception.Message, null, "SetFavouriteIcon");
                }
            }
        }

        protected void FavouritesImageButton_Click(object sender, EventArgs e)
        {
            // Attached in InitSupportActionBar only when the favourites toolbar button is shown.
            _messageService.PublishAsync(new FavouritesMessage());
            AnalyticsService.SendEventToFirebase("header", "nav_quicklink_name", "favourites");
        }

        private void SetToolbarNavigationIconColour()
        {
            AppHeaderViewStyle appHeaderStyle = _controlStyleProvider.GetStyle<AppHeaderViewStyle>("AppHeaderView");

            // Toolbar.NavigationIcon is null until a navigation icon is set, so this needs the
            // home-as-up setup or the drawer toggle to have supplied one.
            Toolbar.NavigationIcon.SetTint(appHeaderStyle.HeaderForegroundColour.ToAndroid().ToArgb());
        }

        #region Init Drawer
        protected void InitDrawer()
        {
            // Stores the drawer layout, the close controls and the adapter in fields that
            // DrawerListView_DrawerStateChanged and the menu-update methods read later, so those
            // depend on this method having run.
            drawerLayout = FindViewById<NextDrawerLayoutWithHorizontallScrolling>(Resource.Id.drawerLayout);
            startBurgerMenuConstraintLayout = FindViewById<ConstraintLayout>(Resource.Id.startBurgerMenuConstraintLayout);
            closeMenuImagewView = FindViewById<ImageView>(Resource.Id.closeMenuImagewView);
            closeMenuImagewView.ContentDescription = "Close".Translate();
            startBurgerMenuConstraintLayout.SetOnClickListener(this);
            closeMenuImagewView.SetOnClickListener(this);
            // Built without a toolbar argument, the toggle drives the activity's action bar home
            // button. The two strings are the open and closed announcements for screen readers.
            DrawerToggle = new ActionBarDrawerToggle(
                    this,
                    drawerLayout,
                    Resource.String.drawer_open_accessibility_status,
                    Resource.String.drawer_close_accessibility_status);

            AppHeaderViewStyle appHeaderStyle = _controlStyleProvider.GetStyle<AppHeaderViewStyle>("AppHeaderView");

            drawerLayout.AddDrawerListener(DrawerToggle);
            drawerLayout.DrawerOpened += DrawerListView_OnDrawerOpened;
            drawerLayout.DrawerStateChanged += DrawerListView_DrawerStateChanged;

            // SyncState is called after the listener is added, so the indicator matches the
            // drawer's current open or closed state.
            DrawerToggle.SyncState();

            // The order items are added in is the order the menu shows them.
            // ToggleChangeBraritraPinMenuItem relies on the Help or FAQ item being in this list.
            List<NavigationDrawerMenuItem> drawerMenuItems = new List<NavigationDrawerMenuItem>();
            // The first My Account entry uses the account header layout at the top of the menu. A
            // second My Account entry with the same id appears further down as an ordinary row.
            drawerMenuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.MyAccount, "My Account".Translate(), Resource.Layout.StartPhoneDrawerAccountHeader,
                DrawerListView_OnMenuItemSelected, Resource.Drawable.icon_my_account_nav, resourceKey: "MyAccountElement"));
            drawerMenuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.Shop, "Shop".Translate(), Resource.Layout.StartPhoneDrawerMenuItem,
                DrawerListView_OnMenuItemSelected, Resource.Drawable.icon_search, resourceKey: "ShopElement"));
            // Initialize favourites
            SetFavouritesIconDrawerNavigation(drawerMenuItems);
            if (TelmeZo.Models.ClientSession.Current.FeatureIncluded("StoreLocator"))
            {
                drawerMenuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.StoreLocator, "Store Locator".Translate(), Resource.Layout.StartPhoneDrawerMenuItem,
                    DrawerListView_OnMenuItemSelected, Resource.Drawable.icon_store_locator, resourceKey: "StoreLocatorElement"));
            }
            // Initialize Track Orders
            AddTrackOrdersToDrawerNavigation(drawerMenuItems);
            if (TelmeZo.Models.ClientSession.Current.FeatureIncluded("BarcodeScanner"))
            {
                drawerMenuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.BarcodeScanner, "Barcode Scanner".Translate(), Resource.Layout.StartPhoneDrawerMenuItem,
                    DrawerListView_OnMenuItemSelected, Resource.Drawable.link_barcode_scanner, resourceKey: "BarcodeScannerElement"));
            }

            drawerMenuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.MyAccount, "My Account".Translate(), Resource.Layout.StartPhoneDrawerMenuItem,
                DrawerListView_OnMenuItemSelected, Resource.Drawable.icon_my_account, resourceKey: "MyAccountElement"));

            // This row shows a remote flag image instead of a drawable. With no country set, the
            // URL is null.
            drawerMenuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.CountryRegion, "Country / Region".Translate(), Resource.Layout.StartPhoneDrawerMenuItem,
                DrawerListView_OnMenuItemSelected, imageUrl: ClientSession.Current?.Country?.FlagImgUrl, resourceKey: "CountryRegionElement"));

            // Exactly one of Help or FAQs is added, and Contact Us is added only alongside FAQs.
            // The change-PIN item is inserted in front of whichever of the first two is present.
            if (_featureService.IsFeatureActive("ZendeskHelpPage"))
            {
                drawerMenuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.Help, "Help".Translate(), Resource.Layout.StartPhoneDrawerAccountItem,
                    DrawerListView_OnMenuItemSelected, resourceKey: "HelpElement"));
            }
            else
            {
                drawerMenuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.HelpFaq, "FAQs".Translate(), Resource.Layout.StartPhoneDrawerAccountItem,
                    DrawerListView_OnMenuItemSelected, resourceKey: "FAQElement")
                {
                    ContentDescription = _translationProvider.Translate("Frequently asked questions"),
                });
            }

            drawerMenuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.HelpTermsAndConditions, "Terms & Conditions".Translate(), Resource.Layout.StartPhoneDrawerAccountItem,
                DrawerListView_OnMenuItemSelected, resourceKey: "TermsConditionsElement"));

            drawerMenuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.HelpSecurityAndPrivacyPolicy, "Cookies & Privacy Policy".Translate(), Resource.Layout.StartPhoneDrawerAccountItem,
                DrawerListView_OnMenuItemSelected, resourceKey: "CookiesPrivacyPolicyElement"));

            if (!_featureService.IsFeatureActive("ZendeskHelpPage"))
            {
                drawerMenuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.HelpContactUs, "Contact Us".Translate(), Resource.Layout.StartPhoneDrawerAccountItem,
                    DrawerListView_OnMenuItemSelected, resourceKey: "ContactUsElement"));
            }
            drawerMenuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.RateThisApp, RateThisApplication.Translate(), Resource.Layout.StartPhoneDrawerAccountItem,
                DrawerListView_OnMenuItemSelected, resourceKey: "RateAppElement"));
            drawerMenuItems.Add(new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.AppSettings, "App Settings".Translate(), Resource.Layout.StartPhoneDrawerAccountItem,
                DrawerListView_OnMenuItemSelected, resourceKey: "AppSettingsElement"));

            RecyclerView leftNavigationListView = FindViewById<RecyclerView>(Resource.Id.leftNavigationListView);
            // Later updates edit leftNavigationDrawAdapter.menuItems rather than this local list.
            leftNavigationDrawAdapter = new NavigationDrawerAdapter(drawerMenuItems);
            leftNavigationListView.SetAdapter(leftNavigationDrawAdapter);
            leftNavigationListView.SetLayoutManager(new LinearLayoutManager(this));


            drawerLayout.DrawerClosed += (sender, e) =>
            {
                //When shopping bag drawer is closed, reset all items to view mode
                if (e.DrawerView.Id == Resource.Id.shoppingBagPhoneDrawerFragmentContainer)
                {
                    // Only the bag drawer triggers this, and it needs shoppingBagPhoneFragment to
                    // be set whenever that drawer can close.
                    shoppingBagPhoneFragment.TurnOffEditModeForAll();
                }
            };
        }

        /// <summary>
        /// The item is created once and reused, so later Contains and Remove calls find the same
        /// instance. It is added when BrariTra is included, the keychain has a PIN and the user is
        /// signed in. It is removed when the user is not signed in or the session has no PIN
        /// enabled. Otherwise the list stays as it is, and the adapter is refreshed either way.
        /// </summary>
        protected void ToggleChangeBraritraPinMenuItem()
        {
            if (changePinNavigationItem == null)
            {
                changePinNavigationItem = new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.ChangePin, "Change Braritra Pin".Translate(), Resource.Layout.StartPhoneDrawerMenuItem,
                async (obj) =>
                {
                    // The drawer is closed before the PIN update screen is requested, so the PIN
                    // screen does not open behind the drawer.
                    CloseDrawers();
                    MessengerHub.PublishAsync(new PinEntryMessage()
                    {
                        PresentationStyle = PinEntryPresentationStyle.Update
                    });
                }, Resource.Drawable.icon_settings_nav, resourceKey: "BrariTraPinElement");
            }

            if (!leftNavigationDrawAdapter.menuItems.Contains(changePinNavigationItem)
                && ClientSession.Current.FeatureIncluded("BrariTra")
                && ClientSession.Current?.keychainService?.PinEnabled == true
                && ClientSession.Current?.keychainService?.BrariTraUserSignedIn == true)
            {
                // The item goes in at the Help or FAQ index and pushes that item down one place.
                // For example, with FAQs at index 7 the change-PIN item takes index 7 and FAQs
                // moves to 8. If neither were present, FindIndex would give -1, which List.Insert
                // rejects with ArgumentOutOfRangeException.
                leftNavigationDrawAdapter.menuItems.Insert(leftNavigationDrawAdapter.menuItems.FindIndex(x => x.Id == NavigationDrawerMenuItem.ItemId.HelpFaq || x.Id == NavigationDrawerMenuItem.ItemId.Help), changePinNavigationItem);
            }
            //Remove not needed if we do not have BrariTra
            else if (leftNavigationDrawAdapter.menuItems.Contains(changePinNavigationItem)
                && (ClientSession.Current?.keychainService?.BrariTraUserSignedIn != true
                || ClientSession.Current?.IsPinEnabled != true))
            {
                leftNavigationDrawAdapter.menuItems.Remove(changePinNavigationItem);
            }
            leftNavigationDrawAdapter.NotifyDataSetChanged();
        }

        protected void SetFavouritesIconDrawerNavigation(List<NavigationDrawerMenuItem> drawerMenuItems)
        {
            if (_featureService.IsAnyFavouritesFeatureActive())
            {
                // The icon follows ShoppingListCount at build time: filled above zero, outline at
                // zero.
                int imageResource = ShoppingListCount > 0 ? Resource.Drawable.icon_favourite_full_nav : Resource.Drawable.icon_favourite_nav;

                favouritesNavDrawMenuItem = new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.Favourites, _stringFormatProvider.ToTitleCase(_stringProvider.FavouritesTitle), Resource.Layout.StartPhoneDrawerMenuItem,
                DrawerListView_OnMenuItemSelected, imageResource, resourceKey: "FavouriteElement");
                drawerMenuItems.Add(favouritesNavDrawMenuItem);
            }
        }

        protected void AddTrackOrdersToDrawerNavigation(List<NavigationDrawerMenuItem> drawerMenuItems)
        {
            // This is gated on FeatureEnabled, while the other drawer items use FeatureIncluded or
            // the feature service.
            if (ClientSession.Current.FeatureEnabled("OrderTracking"))
            {
                var favouritesNavDrawerMenuItem = new NavigationDrawerMenuItem(NavigationDrawerMenuItem.ItemId.OrderTracking, "Order Tracking".Translate(), Resource.Layout.StartPhoneDrawerMenuItem,
                DrawerListView_OnMenuItemSelected, Resource.Drawable.icon_my_preferences, resourceKey: "OrderTrackingElement");
                drawerMenuItems.Add(favouritesNavDrawerMenuItem);
            }
        }

        protected void UpdateFavouritesIconDrawerNavigation()
        {
            if (_featureService.IsAnyFavouritesFeatureActive())
            {
                int favouritesIconResource = ShoppingListCount > 0 ? Resource.Drawable.icon_favourite_full_nav : Resource.Drawable.icon_favourite_nav;
                // When favourites were not active at InitDrawer time there is no item to update,
                // and only the refresh runs.
                if (favouritesNavDrawMenuItem != null)
                {
                    favouritesNavDrawMenuItem.DrawableResourceId = favouritesIconResource;
                }

                // The whole adapter is refreshed, because the item was changed in place and the
                // adapter is not told which row changed.
                leftNavigationDrawAdapter.NotifyDataSetChanged();
            }
        }
        protected void DrawerListView_DrawerStateChanged(object sender, DrawerLayout.DrawerStateChangedEventArgs e)
        {
            // Idle means the drawer has settled either open or closed. When it has settled closed,
            // neither close control is shown again.
            if (e.NewState == DrawerLayout.StateIdle) //Drawer is closed or opened
            {
                if (drawerLayout.IsDrawerOpen((int)GravityFlags.Start))
                {
                    // The main-menu analytics event and the close button appear only once the
                    // start drawer has fully opened.
                    AnalyticsService.SendEventToFirebase("screen_element", "screen_element", "Main Menu");
                    closeMenuImagewView.Visibility = ViewStates.Visible;
                }
                else if (drawerLayout.IsDrawerOpen((int)GravityFlags.End)) //End drawer is opened
                {
                    shoppingBagPhoneFragment?.ShowCloseBagImage();
                }
            }
            else if (e.NewState != DrawerLayout.StateIdle) //Drawer is moving
            {
                // Any drag or settling hides both close controls, so they reappear only after a
                // drawer comes to rest open.
                closeMenuImagewView.Visibility = ViewStates.Invisible;
                shoppingBagPhoneFragment?.HideCloseBagImage();
            }

        }
        #endregion
    }
}
