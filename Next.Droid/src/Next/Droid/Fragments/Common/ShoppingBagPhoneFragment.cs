/*
 * Runs the phone layout of the shopping bag screen. It finds, styles and translates its views once
 * when the view is created, then keeps them in step with a shared view model through property
 * watchers and click handlers. Those handlers are attached in OnStart and detached in OnStop, so
 * the two lists must stay paired. Bag rows and saved-for-later rows reach two recycler lists
 * through adapters that share the view model and call back into the async item actions here. Each
 * action calls the view model and then shows an info popup on the UI thread. Banner, CMS and
 * recommendation content is added as child fragments, and most of it is gated by feature flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.Core.Widget;
using AndroidX.Fragment.App;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Adapters.Common;
using Next.Droid.Helpers;
using Next.Droid.Fragments.Monetate;
using Next.Droid.ShoppingBag;
using TelmeZo.ViewModels;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Android.ShoppingBag;
using AlmeTix.Shared;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.IntelligentRecommendations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Monetate;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Resources;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.ShoppingBag;
using AlmeTix.Shared.ViewModels;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Fragments.Common
{
    /// <summary>
    /// Also listens to its own enter and exit animations, so the loading spinner is visible while
    /// an animation runs and hidden when it ends.
    /// </summary>
    public class ShoppingBagPhoneFragment : ShoppingBagBaseFragment, Animation.IAnimationListener
    {
        /// <summary>
        /// The button and label applicators come in through the second constructor, so they can be
        /// supplied directly. Every other service is resolved from the container when the instance
        /// is constructed.
        /// </summary>
        private readonly IAndroidButtonStyleApplicator _buttonStyleApplicator;
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator;
        private readonly IAndroidViewStyleApplicator _viewStyleApplicator = Ioc.Default.GetRequiredService<IAndroidViewStyleApplicator>();
        private readonly ILoggingProvider _loggingProvider = Ioc.Default.GetRequiredService<ILoggingProvider>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        private readonly IPriceFormatter _priceFormatter = Ioc.Default.GetRequiredService<IPriceFormatter>();
        private readonly IPixelDipConverterProvider _pixelDipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();
        private readonly IFirebaseStrings _firebaseStrings = Ioc.Default.GetRequiredService<IFirebaseStrings>();
        private readonly IFragmentProvider _fragmentProvider = Ioc.Default.GetRequiredService<IFragmentProvider>();
        private readonly IViewModelProvider _viewModelProvider = Ioc.Default.GetRequiredService<IViewModelProvider>();
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        private readonly IServiceProvider _serviceProvider = Ioc.Default.GetRequiredService<IServiceProvider>();

        /// <summary>
        /// View references start null and are filled by FindViewsById during OnCreateView. Every
        /// handler and watcher below that touches them assumes the view has already been created.
        /// </summary>
        private ConstraintLayout _rootConstraintLayout;
        private LinearLayout _closeLinearLayout;
        private RelativeLayout _bagControlsRelativeLayout;
        private RelativeLayout _bagRelativeLayout;
        private NestedScrollView _bagNestedScrollView;
        private RecyclerView _bagItemsRecyclerView;
        private RecyclerView _saveForLaterItemsRecyclerView;
        private LinearLayout _orderValueLinearLayout;
        private LinearLayout _intelRecsLinearLayout;
        private View _saveForLaterSpacerView;
        private View _loadingSpinnerView;
        private TextView _titleTextView;
        private TextView _emptyBagTextView;
        private TextView _orderValueTextView;
        private TextView _excludingDeliveryTextView;
        private TextView _excludingBelowTextView;
        private TextView _subtotalTextView;
        private TextView _shoppingBagFullTextView;
        private TextView _subtotalValueTextView;
        private TextView _multibuyTextView;
        private TextView _multibuyValueTextView;
        private TextView _orderTotalValueTextView;
        private ImageView _closeBagImageView;
        private Button _checkoutButton;
        /// <summary>
        /// A null value means no banner fragment is attached. SetupBannerContent and
        /// OnConfigurationChanged read this to decide whether to add, refresh or remove the banner,
        /// and set it back to null after removing it.
        /// </summary>
        private MonetateBannerFragment _monetateBannerFragment;
        /// <summary>
        /// Holds the translated note wrapped as " (…)" with a leading space, for display inline
        /// after the price. ShowExcludingBelowTextView trims that space when the note is shown on
        /// its own line.
        /// </summary>
        private string _excludingTextTranslation;
        private MeasuredFormsContentViewGroup _cmsContainer;
        private MeasuredFormsContentViewGroup _skinnyCmsContainer;
        private View _cmsContainerDividerView;
        /// <summary>
        /// Created on the first SetupCmsContent call that has a page id, then reused for later
        /// calls, including those made after a rotation.
        /// </summary>
        private CmsController _cmsController;
        private CmsController _skinnyCmsController;

        /// <summary>
        /// Parameterless constructor for when the platform recreates the fragment. It delegates to
        /// the other constructor, so both paths set the same animations.
        /// </summary>
        public ShoppingBagPhoneFragment() : this(Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>(), Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>())
        {
        }

        public ShoppingBagPhoneFragment(IAndroidButtonStyleApplicator buttonStyleApplicator,
            IAndroidLabelStyleApplicator labelStyleApplicator)
        {
            _buttonStyleApplicator = buttonStyleApplicator;
            _labelStyleApplicator = labelStyleApplicator;

            // The enter and exit animation resources stored here are consumed by the base
            // fragment.
            AnimationResource = Resource.Animation.bagslide;
            ExitAnimationResource = Resource.Animation.slidedown;
        }

        protected override int LayoutResource => Resource.Layout.fragment_shopping_bag_phone;

        public override bool IsStaticViewModel => true;

        public override bool AdsSupported => true;

        public override bool IsRootPage => true;

        /// <summary>
        /// The order matters. Views must be found before styling and translation run. Translation
        /// must run before ShowExcludingBelowTextView, which reads the cached excluding text that
        /// translation builds.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The whole view returned by the base call is styled before its child views are looked
            // up.
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _viewStyleApplicator.ApplyStyle(view, "ShoppingBagView");

            FindViewsById(view);
            ApplyStyling();
            SetupTextTranslations();

            ShowExcludingBelowTextView();
            HideCloseIconLayout();
            // Adapters are attached once per created view and hold the view model. Later refreshes
            // only rebuild the view model's rows and notify the adapters.
            SetupAdapters();

            return view;
        }

        /// <summary>
        /// Handlers and watchers are added on every start and removed on every stop, so repeated
        /// start/stop cycles never stack duplicate subscriptions.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();

            AddClickHandlers();
            AddPropertyWatchers();

            // Passes false, so the initial render leaves the view model's analytics-event flag off
            // and is not treated as a fresh bag opening.
            Activity.RunOnUiThread(() => { InitShoppingBag(false); });
        }

        /// <summary>
        /// Mirrors OnStart. Once stopped, view-model changes no longer reach this fragment's views.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();

            RemoveClickHandlers();
            RemovePropertyWatchers();
        }

        /// <summary>
        /// Each resume sends a view-cart event, rebuilds the saved rows when that feature is on,
        /// starts a session refresh, and redraws the bag rows, recommendations, CMS content and
        /// banner.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            #region Firebase end screen loaded, view_cart
            // The bag total is sent as both value and price. A missing app config sends an empty
            // currency code rather than null.
            var analyticsParams = new Dictionary<object, object>
            {
                {_firebaseStrings.Value, ViewModel.TotalBagItemsPrice},
                {_firebaseStrings.Price, ViewModel.TotalBagItemsPrice},
                {_firebaseStrings.OriginalPrice, ViewModel.TotalBagItemsOriginalPrice},
                {_firebaseStrings.MarkdownItem, ViewModel.IsMarkdownItem},
                {_firebaseStrings.Currency, _clientSession.AppConfig?.CurrencyCode ?? ""}
            };

            _analyticsService.SendEventToFirebase(_firebaseStrings.ViewCart,
                "View Cart Items", ViewModel.BagItems, analyticsParams);
            #endregion

            if (_featureService.IsFeatureActive("SavedForLater"))
                ViewModel.BuildSavedForLaterTableViewItems();

            // This call is not awaited, so the lines after it render the bag as it stands now,
            // before the refresh finishes.
            RefreshSessionBagAsync().FireAndForget();
            UpdateBagItems();
            SetupIntellRecsView();

            if (_featureService.IsFeatureActive("NextAds"))
                SetupCmsContent();

            SetupBannerContent();
        }


        /// <summary>
        /// The base dispose runs first. The view model's message subscriptions are dropped only on
        /// an explicit dispose, not when the finalizer runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                ViewModel.UnsubscribeFromMessages();
            }
        }

        /// <summary>
        /// Reacts to rotation without recreating the fragment. The banner is reconsidered first,
        /// CMS content is set up again, and the base handler runs last.
        /// </summary>
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            if (_featureService.IsFeatureActive("MonetateBanners"))
            {
                // Reads the activity's current configuration rather than newConfig. The banner is
                // removed when the screen is landscape with a banner present, or whenever skinny
                // CMS content exists. For example, rotating to portrait with no skinny content
                // goes to SetupBannerContent, which may add the banner again.
                if ((Activity.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape && _monetateBannerFragment != null) || _skinnyCmsController?.HasSkinnyContent == true)
                {
                    if (_monetateBannerFragment != null)
                        ChildFragmentManager.BeginTransaction().Remove(_monetateBannerFragment).CommitAllowingStateLoss();
                    _monetateBannerFragment = null;
                }
                else
                    SetupBannerContent();
            }

            if (_featureService.IsFeatureActive("NextAds"))
                SetupCmsContent();

            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// Dismissing the active dialogue here means closing any item row that is in edit mode.
        /// </summary>
        public override void DismissActiveDialogue()
        {
            TurnOffEditModeForAll();
        }

        /// <summary>
        /// Every view id must exist in LayoutResource. FindViewById returns null otherwise, and the
        /// styling calls that follow would then fail.
        /// </summary>
        private void FindViewsById(View view)
        {
            _rootConstraintLayout = view.FindViewById<ConstraintLayout>(Resource.Id.fragment_shopping_bag_phone_root_constraint_layout);
            _closeLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.shopping_bag_phone_close_linear_layout);
            _bagRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.shopping_bag_phone_relative_layout);
            _bagControlsRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.shopping_bag_phone_controls_relative_layout);
            _orderValueLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.shopping_bag_phone_order_price_linear_layout);
            _bagItemsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.shopping_bag_phone_items_recycler_view);
            _intelRecsLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.shopping_bag_phone_intelligent_recs_linear_layout);
            _saveForLaterItemsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.shopping_bag_phone_save_for_later_items_recycler_view);
            _cmsContainer = view.FindViewById<MeasuredFormsContentViewGroup>(Resource.Id.shopping_bag_phone_cms_container);
            _skinnyCmsContainer = view.FindViewById<MeasuredFormsContentViewGroup>(Resource.Id.shopping_bag_phone_skinny_cms_container);
            _titleTextView = view.FindViewById<TextView>(Resource.Id.shopping_bag_phone_title_text_view);
            _emptyBagTextView = view.FindViewById<TextView>(Resource.Id.shopping_bag_phone_your_bag_empty_text_view);
            _orderValueTextView = view.FindViewById<TextView>(Resource.Id.shopping_bag_phone_order_price_value_text_view);
            _excludingDeliveryTextView = view.FindViewById<TextView>(Resource.Id.shopping_bag_phone_excluding_value_text_view);
            _excludingBelowTextView = view.FindViewById<TextView>(Resource.Id.shopping_bag_phone_excluding_below_text_view);
            _subtotalTextView = view.FindViewById<TextView>(Resource.Id.shopping_bag_phone_sub_total_text_view);
            _subtotalValueTextView = view.FindViewById<TextView>(Resource.Id.shopping_bag_phone_sub_total_value_text_view);
            _orderTotalValueTextView = view.FindViewById<TextView>(Resource.Id.shopping_bag_phone_order_total_value_text_view);
            _multibuyTextView = view.FindViewById<TextView>(Resource.Id.shopping_bag_phone_special_offer_text_view);
            _multibuyValueTextView = view.FindViewById<TextView>(Resource.Id.shopping_bag_phone_special_offer_value_text_view);
            _shoppingBagFullTextView = view.FindViewById<TextView>(Resource.Id.shopping_bag_phone_shopping_bag_full_text_view);
            _bagNestedScrollView = view.FindViewById<NestedScrollView>(Resource.Id.shopping_bag_phone_nested_scroll_view);
            _saveForLaterSpacerView = view.FindViewById<View>(Resource.Id.shopping_bag_save_for_later_items_spacer_view);
            _cmsContainerDividerView = view.FindViewById<View>(Resource.Id.shopping_bag_phone_cms_container_divider);
            _loadingSpinnerView = (View)view.FindViewById(Resource.Id.bag_loading_spinner);
            _checkoutButton = view.FindViewById<Button>(Resource.Id.shopping_bag_phone_checkout_button);
            _closeBagImageView = view.FindViewById<ImageView>(Resource.Id.shopping_bag_phone_close_bag_image_view);
            InfoPopupRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.popup_info_relative_layout);
            // Raised above its siblings so the info popup draws over the bag list when
            // PopupAnimationHelper shows it.
            InfoPopupRelativeLayout.BringToFront();
            InfoPopupTitle = view.FindViewById<TextView>(Resource.Id.popup_text_view_title);
            InfoPopupMessage = view.FindViewById<TextView>(Resource.Id.popup_text_view_message);
        }

        /// <summary>
        /// Applies named style keys. The two excluding-delivery views share one style, as do the
        /// subtotal label and value and the multibuy label and value, so a change to one key
        /// affects both views.
        /// </summary>
        private void ApplyStyling()
        {
            _labelStyleApplicator.ApplyStyle(_titleTextView, "TitleLabel");
            _labelStyleApplicator.ApplyStyle(_emptyBagTextView, "ShoppingBagEmptyLabel");
            _labelStyleApplicator.ApplyStyle(_orderValueTextView, "BagOrderValueLabel");
            _labelStyleApplicator.ApplyStyle(_excludingDeliveryTextView, "BagExcludingDeliveryLabel");
            _labelStyleApplicator.ApplyStyle(_excludingBelowTextView, "BagExcludingDeliveryLabel");
            _labelStyleApplicator.ApplyStyle(_orderTotalValueTextView, "BagTotalPriceLabel");
            _labelStyleApplicator.ApplyStyle(InfoPopupTitle, "BagEditNotificationTitleText");
            _labelStyleApplicator.ApplyStyle(InfoPopupMessage, "BagEditNotificationBodyText");
            _labelStyleApplicator.ApplyStyle(_subtotalTextView, "BagMultiBuySubtotalLabel");
            _labelStyleApplicator.ApplyStyle(_subtotalValueTextView, "BagMultiBuySubtotalLabel");
            _labelStyleApplicator.ApplyStyle(_multibuyTextView, "BagMultiBuySpecialOfferHeaderLabel");
            _labelStyleApplicator.ApplyStyle(_multibuyValueTextView, "BagMultiBuySpecialOfferHeaderLabel");

            _buttonStyleApplicator.ApplyStyle(_checkoutButton, "PrimaryPushButton");

            // Both dividers use the divider colour. The outer bag layout takes the default
            // background and the scrolling content takes the paper colour.
            _saveForLaterSpacerView.SetBackgroundColor(_colorResources.OtherDividerColor.ToAndroid());
            _cmsContainerDividerView.SetBackgroundColor(_colorResources.OtherDividerColor.ToAndroid());

            _bagRelativeLayout.SetBackgroundColor(_colorResources.BackgroundDefaultColor.ToAndroid());
            _bagNestedScrollView.SetBackgroundColor(_colorResources.BackgroundPaperColor.ToAndroid());
        }

        private void SetupTextTranslations()
        {
            // The resource string is upper-cased before translation, so the uppercase form is the
            // key the translation provider looks up.
            _titleTextView.Text = _translationProvider.Translate(Context.GetString(Resource.String.shopping_bag_fragment_title).ToUpper());
            _multibuyTextView.Text = _translationProvider.Translate(Context.GetString(Resource.String.shopping_bag_special_offer_label));
            _shoppingBagFullTextView.Text = _translationProvider.Translate(Context.GetString(Resource.String.shopping_bag_full_message));
            _orderValueTextView.Text = _translationProvider.Translate(Context.GetString(Resource.String.shopping_bag_order_price_label));
            _closeBagImageView.ContentDescription = _translationProvider.Translate("Close");
            // For example, a translation "X" gives " (X)". The inline view shows it with the
            // leading space after the price, and the below view shows "(X)" after TrimStart.
            _excludingTextTranslation = $" ({_translationProvider.Translate(Context.GetString(Resource.String.shopping_bag_excluding_label))})";
            _excludingDeliveryTextView.Text = _excludingTextTranslation;
        }

        /// <summary>
        /// When HideExcludingBelowMessage returns false, the note moves from inline beside the
        /// price to its own line below. Otherwise the layout's default visibility is kept.
        /// </summary>
        private void ShowExcludingBelowTextView()
        {
            if (!HideExcludingBelowMessage())
            {
                _excludingDeliveryTextView.Visibility = ViewStates.Gone;
                _excludingBelowTextView.Visibility = ViewStates.Visible;
                _excludingBelowTextView.Text = _excludingTextTranslation.TrimStart();
            }
        }

        /// <summary>
        /// With the tab bar feature, the title and close row are hidden. ContinueShopping_Click
        /// also switches to the home tab instead of going back in that mode.
        /// </summary>
        private void HideCloseIconLayout()
        {
            if (_featureService.IsFeatureActive("AndroidTabBar"))
            {
                _titleTextView.Visibility = ViewStates.Gone;
                _closeLinearLayout.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Both lists get a vertical LinearLayoutManager and share one view model. Item actions
        /// come back through the delegates passed here rather than through events.
        /// </summary>
        private void SetupAdapters()
        {
            _bagItemsRecyclerView.SetAdapter(new ShoppingBagPhoneItemAdapter(ViewModel, ViewHolderAction_RemoveFromBag, ViewHolderAction_UpdateItem, ViewHolderAction_NavigateToProductPage, ViewHolderAction_ItemEditClicked, ViewHolderAction_SaveForLaterClicked, CustomNativeAdView));
            _bagItemsRecyclerView.SetLayoutManager(new LinearLayoutManager(Context));

            _saveForLaterItemsRecyclerView.SetAdapter(new ShoppingBagSaveForLaterItemAdapter(ViewModel, ViewHolderAction_MoveToBagClicked, ViewHolderAction_RemoveSaveForLaterClicked, ViewHolderAction_SavedItemProductImageClicked));
            _saveForLaterItemsRecyclerView.SetLayoutManager(new LinearLayoutManager(Context));
        }

        /// <summary>
        /// A tap on the root layout that no child consumes closes the bag the same way the close
        /// icon does.
        /// </summary>
        private void AddClickHandlers()
        {
            _closeBagImageView.Click += CloseBagTextView_Click;
            _rootConstraintLayout.Click += CloseBagTextView_Click;
            _checkoutButton.Click += CheckoutButton_Click;
        }

        private void RemoveClickHandlers()
        {
            _closeBagImageView.Click -= CloseBagTextView_Click;
            _rootConstraintLayout.Click -= CloseBagTextView_Click;
            _checkoutButton.Click -= CheckoutButton_Click;
        }

        /// <summary>
        /// Registers one method per view-model property name. The list must match
        /// RemovePropertyWatchers entry for entry, or a watcher survives OnStop and touches views
        /// after the fragment stops.
        /// </summary>
        private void AddPropertyWatchers()
        {
            ViewModel.GoogleAdLoaded = true;

            // Both discrepancy flags lead to the same full rebuild of the bag rows.
            ViewModel.WatchProperty(nameof(ShoppingBagViewModel.IsRegularDescrepancy), UpdateBagItems);
            ViewModel.WatchProperty(nameof(ShoppingBagViewModel.IsStaffDescrepancy), UpdateBagItems);
            ViewModel.WatchProperty(nameof(ShoppingBagViewModel.BannerContent), SetupBannerContent);
            ViewModel.WatchProperty(nameof(ShoppingBagViewModel.IsBagFull), SetupShoppingBagFull);
            ViewModel.WatchProperty(nameof(ShoppingBagViewModel.BagItems), HandleExcludingDeliveryTextViewVisibility);
            ViewModel.WatchProperty(nameof(ShoppingBagViewModel.SavedItems), UpdateSavedForLaterItems);
            ViewModel.WatchProperty(nameof(ShoppingBagViewModel.RecommendationLists), SetupIntellRecsView);
            // A change in item count triggers the heaviest path: the rows are rebuilt and
            // InitShoppingBag runs on the UI thread.
            ViewModel.WatchProperty(nameof(ShoppingBagViewModel.ItemCount), UpdateShoppingBag);
            ViewModel.WatchProperty(nameof(ShoppingBagViewModel.BagUpdateInProgress), UpdateButtonForBagUpdate);
        }

        private void RemovePropertyWatchers()
        {
            ViewModel.UnwatchProperty(nameof(ShoppingBagViewModel.IsRegularDescrepancy), UpdateBagItems);
            ViewModel.UnwatchProperty(nameof(ShoppingBagViewModel.IsStaffDescrepancy), UpdateBagItems);
            ViewModel.UnwatchProperty(nameof(ShoppingBagViewModel.BannerContent), SetupBannerContent);
            ViewModel.UnwatchProperty(nameof(ShoppingBagViewModel.IsBagFull), SetupShoppingBagFull);
            ViewModel.UnwatchProperty(nameof(ShoppingBagViewModel.BagItems), HandleExcludingDeliveryTextViewVisibility);
            ViewModel.UnwatchProperty(nameof(ShoppingBagViewModel.SavedItems), UpdateSavedForLaterItems);
            ViewModel.UnwatchProperty(nameof(ShoppingBagViewModel.RecommendationLists), SetupIntellRecsView);
            ViewModel.UnwatchProperty(nameof(ShoppingBagViewModel.ItemCount), UpdateShoppingBag);
            ViewModel.UnwatchProperty(nameof(ShoppingBagViewModel.BagUpdateInProgress), UpdateButtonForBagUpdate);
        }

        /// <summary>
        /// Closing the bag is delegated to the activity's back handling.
        /// </summary>
        private void CloseBagTextView_Click(object sender, EventArgs e)
        {
            Activity.OnBackPressed();
        }

        /// <summary>
        /// The button's current label chooses the action. UpdateCheckoutButtonState sets it to
        /// "Checkout" when there are rows and "Continue Shopping" when there are none, and a
        /// disabled button does nothing.
        /// </summary>
        private void CheckoutButton_Click(object sender, EventArgs e)
        {
            if (!_checkoutButton.Enabled)
            {
                return;
            }

            // The comparison ignores case and uses the current translation of "Checkout", so it
            // matches whatever text UpdateCheckoutButtonState wrote.
            if (_checkoutButton.Text.Equals(_translationProvider.Translate("Checkout"),
                StringComparison.OrdinalIgnoreCase))
            {
                // The button state is refreshed before the checkout starts, because CheckOutAsync
                // is not awaited.
                UpdateCheckoutButtonState();
                CheckOutAsync().FireAndForget();
            }
            else
            {
                // ContinueShopping_Click does not read its arguments, so a throwaway sender is
                // enough.
                ContinueShopping_Click(new object(), EventArgs.Empty);
            }
        }

        /// <summary>
        /// When the view model is null, the lifted comparison is false and the empty-bag branch
        /// runs.
        /// </summary>
        private void UpdateEmptyBagTextView()
        {
            if (ViewModel?.BagItems.Count > 0)
            {
                _emptyBagTextView.Visibility = ViewStates.Gone;
                _orderTotalValueTextView.Visibility = ViewStates.Visible;
                _orderValueTextView.Visibility = ViewStates.Visible;
                // Exactly one of the two excluding notes is visible: the below line when
                // HideExcludingBelowMessage is false, the inline note when it is true.
                _excludingBelowTextView.Visibility = !HideExcludingBelowMessage() ? ViewStates.Visible : ViewStates.Gone;
                _excludingDeliveryTextView.Visibility = HideExcludingBelowMessage() ? ViewStates.Visible : ViewStates.Gone;
            }
            else
            {
                _orderTotalValueTextView.Visibility = ViewStates.Gone;
                _orderValueTextView.Visibility = ViewStates.Gone;
                _excludingBelowTextView.Visibility = ViewStates.Gone;
                _excludingDeliveryTextView.Visibility = ViewStates.Gone;
                _emptyBagTextView.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// In tab mode the activity is switched to the home tab, which does nothing if the activity
        /// is not a StartTabbedActivity. Otherwise the bag closes through back handling.
        /// </summary>
        private void ContinueShopping_Click(object sender, EventArgs e)
        {

            if (_featureService.IsFeatureActive("AndroidTabBar"))
                (Activity as StartTabbedActivity)?.SwitchTab(ValvaVexTab.Home);
            else
                Activity.OnBackPressed();
        }

        /// <summary>
        /// Moves the controls block depending on whether the bag is full. When full, it sits below
        /// the description layout and the full-bag message is shown. Otherwise it aligns to the
        /// parent top.
        /// </summary>
        private void SetupShoppingBagFull()
        {
            Activity.RunOnUiThread(() =>
            {
                var layoutParams = (RelativeLayout.LayoutParams)_bagControlsRelativeLayout.LayoutParameters;
                if (ViewModel.IsBagFull)
                {
                    layoutParams.AddRule(LayoutRules.Below, Resource.Id.shopping_bag_phone_description_linear_layout);
                    // In RelativeLayout, passing 0 as the subject clears that rule, so each branch
                    // removes the opposite branch's rule and the two never conflict.
                    layoutParams.AddRule(LayoutRules.AlignParentTop, 0);

                    _shoppingBagFullTextView.Visibility = ViewStates.Visible;
                }
                else
                {
                    layoutParams.AddRule(LayoutRules.AlignParentTop);
                    layoutParams.AddRule(LayoutRules.Below, 0);

                    _shoppingBagFullTextView.Visibility = ViewStates.Gone;
                }
                // Assigning the params back makes the changed rules take effect in the next layout
                // pass.
                _bagControlsRelativeLayout.LayoutParameters = layoutParams;
            });
        }

        /// <summary>
        /// Hides the inline note when every row is a gift card, which includes an empty list
        /// because All is true for no items. It is also hidden whenever the below line is in use.
        /// For example, two gift cards hide it, while a gift card plus a shirt with
        /// HideExcludingBelowMessage true shows it.
        /// </summary>
        private void HandleExcludingDeliveryTextViewVisibility()
        {
            Activity.RunOnUiThread(() =>
            {
                if (ViewModel.BagItems?.All(bi => bi.BagItem.IsGiftCard) == true || !HideExcludingBelowMessage())
                    _excludingDeliveryTextView.Visibility = ViewStates.Gone;
                else
                    _excludingDeliveryTextView.Visibility = ViewStates.Visible;
            });
        }

        /// <summary>
        /// Runs only with the banner feature on. The three branches are tried in order, so the
        /// first match wins.
        /// </summary>
        private void SetupBannerContent()
        {
            if (_featureService.IsFeatureActive("MonetateBanners"))
            {
                // A banner is added only in portrait, with content present and no banner attached
                // yet, which prevents adding a second copy.
                if (Activity.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait && ViewModel.BannerContent != null && _monetateBannerFragment == null)
                {
                    _monetateBannerFragment = new MonetateBannerFragment(false) { BannerContent = ViewModel.BannerContent };
                    ChildFragmentManager.BeginTransaction().Add(Resource.Id.shopping_bag_phone_banner_layout, _monetateBannerFragment).CommitAllowingStateLoss();
                }
                else if (string.IsNullOrEmpty(ViewModel.BannerContent?.ImageURL) || _skinnyCmsController?.HasSkinnyContent == true)
                {
                    // Removes the banner when there is no image URL or skinny CMS content is
                    // present. Landscape with no banner and no skinny content falls through all
                    // three branches and changes nothing.
                    if (_monetateBannerFragment != null)
                        ChildFragmentManager.BeginTransaction().Remove(_monetateBannerFragment).CommitAllowingStateLoss();
                    _monetateBannerFragment = null;
                }
                else if (_monetateBannerFragment is MonetateBannerFragment m)
                {
                    // An attached banner is given the latest content and reloaded in place. This
                    // also happens in landscape when an image URL is present.
                    m.BannerContent = ViewModel.BannerContent;
                    m.LoadData();
                }
            }
        }

        /// <summary>
        /// The rows are built on the calling thread and only the adapter notification is posted to
        /// the UI thread.
        /// </summary>
        private void UpdateSavedForLaterItems()
        {
            ViewModel.BuildSavedForLaterTableViewItems();

            Activity.RunOnUiThread(() => { _saveForLaterItemsRecyclerView.GetAdapter().NotifyDataSetChanged(); });
        }

        /// <summary>
        /// Rows are rebuilt before InitShoppingBag is posted, so SetupBagView renders the new rows.
        /// isBagOpening is left at its default of false.
        /// </summary>
        private void UpdateShoppingBag()
        {
            ViewModel.BuildBagCellItems();
            Activity.RunOnUiThread(() => { InitShoppingBag(); });
        }

        /// <summary>
        /// Activity is null-checked here, so a watcher firing while detached skips the spinner
        /// update.
        /// </summary>
        private void UpdateButtonForBagUpdate()
        {
            UpdateCheckoutButtonState();

            Activity?.RunOnUiThread(() =>
            {
                // Invisible keeps the spinner's layout space, unlike Gone, which is used
                // elsewhere.
                _loadingSpinnerView.Visibility = ViewModel.BagUpdateInProgress ? ViewStates.Visible : ViewStates.Invisible;
            });
        }

        /// <summary>
        /// Refreshes the button, the bag list, the multibuy lines and the total, optionally loads
        /// content, and then sets the scroll position.
        /// </summary>
        private void SetupBagView()
        {
            UpdateCheckoutButtonState();
            _bagItemsRecyclerView.GetAdapter().NotifyDataSetChanged();

            if (ViewModel.HasMultibuyDiscount)
                ShowMultibuyDescription();
            else
                HideMultibuyDescription();

            // Falls back to 0 when there is no view model or session bag, so the total always
            // shows a formatted price.
            _orderTotalValueTextView.Text = _priceFormatter.FormatPrice((decimal)(ViewModel?.SessionBag?.FinalOrderValue ?? 0), false);

            // The content load starts only when a skinny controller exists and reports no skinny
            // content. A null controller gives a comparison that is not false, so the load is
            // skipped.
            if (_skinnyCmsController?.HasSkinnyContent == false)
                ViewModel.LoadMonetateContent().FireAndForget();

            // With a pending ScrollItem, the list scrolls to the last row whose item number
            // matches. For example, rows A, B, A with ScrollItem A go to index 2.
            if (ViewModel.ScrollItem != null)
            {
                // A null row list or no match fails the pattern, so ScrollItem is kept for the
                // next call and the list is not moved. Clearing it after a match makes the scroll
                // happen once.
                if (ViewModel.BagTableViewItems?.FindLastIndex(x => ItemCodeComparer.Default.Equals(x.BagItemViewModel?.BagItem.ItemNumber, ViewModel.ScrollItem.ItemNumber)) is int lastIndexOfScrollItem && lastIndexOfScrollItem >= 0)
                {
                    _bagItemsRecyclerView.SmoothScrollToPosition(lastIndexOfScrollItem);
                    ViewModel.ScrollItem = null;
                }
            }
            else
                _bagItemsRecyclerView.ScrollToPosition(0);

            // Without the ads feature, the skinny CMS container is hidden on every render.
            if (!_featureService.IsFeatureActive("NextAds"))
                _skinnyCmsContainer.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Shows the subtotal, the offer description and the discount. The discount is formatted as
        /// a price with "-" in front, so a discount of 10 displays as "-" followed by the formatted
        /// 10.
        /// </summary>
        private void ShowMultibuyDescription()
        {
            _subtotalTextView.Visibility = ViewStates.Visible;
            _subtotalValueTextView.Visibility = ViewStates.Visible;
            _subtotalValueTextView.Text = _priceFormatter.FormatPrice((decimal)ViewModel.SessionBag.OrderGoodsValue, false);

            _multibuyTextView.Visibility = ViewStates.Visible;
            _multibuyTextView.Text = ViewModel.SessionBag.MultiBuyDescription;

            _multibuyValueTextView.Visibility = ViewStates.Visible;
            _multibuyValueTextView.Text = $"-{_priceFormatter.FormatPrice((decimal)ViewModel.SessionBag.MultiBuyDiscount, false)}";

            // The top padding is 4dp when the multibuy lines are present and 16dp in
            // HideMultibuyDescription, so the total's spacing changes with them.
            _orderValueLinearLayout.SetPadding(0, _pixelDipConverter.GetPixelFromDips(4), 0, 0);
            _orderTotalValueTextView.SetPadding(0, _pixelDipConverter.GetPixelFromDips(4), 0, 0);
        }

        private void HideMultibuyDescription()
        {
            _subtotalTextView.Visibility = ViewStates.Gone;
            _subtotalValueTextView.Visibility = ViewStates.Gone;
            _multibuyTextView.Visibility = ViewStates.Gone;
            _multibuyValueTextView.Visibility = ViewStates.Gone;
            _orderValueLinearLayout.SetPadding(0, _pixelDipConverter.GetPixelFromDips(16), 0, 0);
            _orderTotalValueTextView.SetPadding(0, _pixelDipConverter.GetPixelFromDips(16), 0, 0);
        }

        /// <summary>
        /// Clearing and re-adding run together on the UI thread, so each recommendation list ends
        /// up with one fragment.
        /// </summary>
        private void SetupIntellRecsView()
        {
            Activity.RunOnUiThread(() =>
            {
                RemoveIntellRecsViewsAndFragments();
                AddIntellRecsViewsAndFragments();
            });
        }

        /// <summary>
        /// Sets up the skinny and full CMS pages independently. Each runs only when its page id is
        /// non-empty.
        /// </summary>
        private void SetupCmsContent()
        {
            // Returns only when a session bag reports zero or fewer items. A null view model or
            // session bag makes the comparison false, so setup continues.
            if (ViewModel?.SessionBag?.ItemCount <= 0)
                return;

            if (!string.IsNullOrEmpty(_valueProvider.NextAdsPageId.SkinnyAdsBagOsa))
            {
                var skinnyPhoneCmsPage = _valueProvider.NextAdsPageId.SkinnyAdsBagOsa;

                // The controller is built once with its container, the child fragment manager and
                // the activity. Later calls only load the page again.
                if (_skinnyCmsController == null)
                    _skinnyCmsController = DependencyInjectionExtensions.Construct<CmsController>(_serviceProvider, _skinnyCmsContainer, ChildFragmentManager, Activity);

                _skinnyCmsController?.SetUpCmsContent(skinnyPhoneCmsPage);
            }

            if (!string.IsNullOrEmpty(_valueProvider.NextAdsPageId.ShoppingBagOsa))
            {
                var phoneCmsPage = _valueProvider.NextAdsPageId.ShoppingBagOsa;

                if (_cmsController == null)
                    _cmsController = DependencyInjectionExtensions.Construct<CmsController>(_serviceProvider, _cmsContainer, ChildFragmentManager, Activity);

                _cmsController?.SetUpCmsContent(phoneCmsPage);
            }
        }

        /// <summary>
        /// Adds one recommendation fragment per list. A null collection adds nothing.
        /// </summary>
        private void AddIntellRecsViewsAndFragments()
        {
            if (ViewModel.RecommendationLists == null)
                return;

            foreach (var item in ViewModel.RecommendationLists)
            {
                var recsViewModel = _viewModelProvider.CreateViewModel<RecommendationViewModel>();
                // Each list must be the concrete list type used in the cast, or the cast throws.
                // "shoppingBag" is passed to InitViewModel with each list.
                recsViewModel.InitViewModel((MonetateRecommendationList)item, "shoppingBag");

                var recsFragment = _fragmentProvider.CreateFragment<IRecommendationViewModel>(recsViewModel, Context);

                // Containers are tagged with the list's title component. AddFragment reuses
                // that tag as the fragment tag so RemoveIntellRecsViewsAndFragments can find
                // it again. A list whose container is not there yet gets a new one.
                var exisitingView = _intelRecsLinearLayout.FindViewWithTag(item.Title.component);
                if (exisitingView is LinearLayout taggedContainer)
                {
                    AddFragment(taggedContainer, recsFragment);
                }
                else
                {
                    // The container gets a generated id, so the fragment transaction can target
                    // it. Its height is the configured ribbon height in dips, converted to pixels.
                    var ribbonContainer = new LinearLayout(Context)
                    {
                        Id = View.GenerateViewId(),
                        LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent,
                            _pixelDipConverter.GetPixelFromDips(_valueProvider.GetIntelRecsRibbonHeight())),
                        Tag = item.Title.component
                    };

                    _intelRecsLinearLayout.AddView(ribbonContainer);
                    AddFragment(ribbonContainer, recsFragment);
                }
            }
        }

        private void AddFragment(LinearLayout ribbonContainer, Fragment fragment)
        {
            var transaction = ParentFragmentManager.BeginTransaction();

            // The container's tag doubles as the fragment tag, so lookups by tag in the fragment
            // manager find this fragment later.
            transaction.Add(ribbonContainer.Id, fragment, ribbonContainer.Tag.ToString());

            // Committing after state is saved throws on Android. In that case the commit allows
            // state loss, so a late update after the activity saves its state does not crash.
            if (ParentFragmentManager.IsStateSaved)
                transaction.CommitAllowingStateLoss();
            else
                transaction.Commit();
        }

        /// <summary>
        /// Returns each direct child's tag in order. A child without a tag contributes null.
        /// </summary>
        private List<string> GetAddedListIdentifiers()
        {
            var tags = new List<string>();
            for (var i = 0; i < _intelRecsLinearLayout.ChildCount; i++)
            {
                // The cast assumes every tag is a string, as set when the ribbon containers are
                // created.
                tags.Add((string)_intelRecsLinearLayout.GetChildAt(i).Tag);
            }

            return tags;
        }

        /// <summary>
        /// Only the fragments are removed. The tagged containers stay in the layout, so the add
        /// step can place a new fragment in the same container.
        /// </summary>
        private void RemoveIntellRecsViewsAndFragments()
        {
            var viewTags = GetAddedListIdentifiers();

            foreach (var viewTag in viewTags)
            {
                var view = _intelRecsLinearLayout.FindViewWithTag(viewTag);
                // Matches on the exact tag in the parent manager, the same manager AddFragment
                // uses. Every fragment with that tag is cleaned up and removed.
                var fragment = ParentFragmentManager.Fragments.Where(x => x.Tag == viewTag);
                foreach (var item in fragment)
                {
                    if (item != null)
                    {
                        _fragmentProvider.CleanUpFormsPageFragment(item);

                        var transaction = ParentFragmentManager.BeginTransaction();
                        transaction.Remove(item);
                        if (ParentFragmentManager.IsStateSaved)
                            transaction.CommitAllowingStateLoss();
                        else
                            transaction.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Scrolls the edited row into view and logs an edit event for it.
        /// </summary>
        private void ViewHolderAction_ItemEditClicked(int position)
        {
            var updatedPosition = position;
            // When BannerUri is set, the position is reduced by one. For example, position 3
            // becomes 2, and that index is used for both the scroll and the BagItems lookup.
            if (!string.IsNullOrWhiteSpace(ViewModel.BannerUri))
                updatedPosition--;

            Activity.RunOnUiThread(() => { _bagItemsRecyclerView.SmoothScrollToPosition(updatedPosition); });

            // ElementAtOrDefault returns null for an index out of range, so the analytics values
            // become null instead of throwing.
            var analyticsContent = new Dictionary<object, object>
            {
                { "item_edit", "Open" },
                { "item_SKU", ViewModel.BagItems?.ElementAtOrDefault(updatedPosition)?.BagItem?.ItemNumber },
                { _firebaseStrings.ItemName, ViewModel.BagItems?.ElementAtOrDefault(updatedPosition)?.BagItem?.Description }
            };

            _analyticsService.SendEventToFirebase("shoppingbag", analyticsContent);
        }

        /// <summary>
        /// An item without a BagItem does nothing. Any exception is logged by message only, and no
        /// popup is shown.
        /// </summary>
        private async Task ViewHolderAction_RemoveFromBag(ShoppingBagItemViewModel itemViewModel)
        {
            try
            {
                var bagItem = itemViewModel.BagItem;
                if (bagItem != null)
                {
                    await ViewModel.RemoveItemFromBagAsync(bagItem.ItemID);

                    // The notification is posted only after the removal has completed.
                    Activity.RunOnUiThread(() => { RemoveItemFromBagNotification(bagItem); });
                }
            }
            catch (Exception e)
            {
                _loggingProvider.TrackEvent(nameof(ShoppingBagPhoneFragment), e.Message, methodName: nameof(ViewHolderAction_RemoveFromBag));
            }
        }

        /// <summary>
        /// The item is removed from the bag first, then added to saved items, and the popup is
        /// shown once both awaits finish.
        /// </summary>
        private async Task ViewHolderAction_SaveForLaterClicked(ShoppingBagItemViewModel itemViewModel, int? position)
        {
            try
            {
                var bagItem = itemViewModel.BagItem;

                // The removal is tagged with the save-for-later source.
                await ViewModel.RemoveItemFromBagAsync(bagItem.ItemID, SourceContextType.SaveForLater);
                Activity.RunOnUiThread(() => { _loadingSpinnerView.Visibility = ViewStates.Visible; });

                await ViewModel.AddToSavedForLater(bagItem);

                Activity.RunOnUiThread(() =>
                {
                    InfoPopupTitle.Text = Resources.GetString(Resource.String.confirm_modal_title_save_for_later_label);

                    // The alternative description is preferred when it is non-empty.
                    var description = !string.IsNullOrEmpty(itemViewModel?.BagItem?.AlternativeDescription)
                        ? itemViewModel?.BagItem?.AlternativeDescription
                        : itemViewModel?.BagItem?.Description;

                    var brand = itemViewModel?.BagItem?.ItemBrand;
                    // When enabled, the brand is added in front unless the description already
                    // starts with it. For example, brand "Acme" with "Shirt" gives "Acme Shirt",
                    // while "Acme Shirt" stays as it is.
                    if (_valueProvider.ShowBrandOnNotificationAlertBoxText && !string.IsNullOrEmpty(brand) &&
                        !description.StartsWith(brand))
                        description = brand + " " + description;

                    // Builds the popup text from translated fragments around the description,
                    // ending with a full stop.
                    InfoPopupMessage.Text = (_translationProvider.Translate("Your item") + " " + description +
                                             " " + _translationProvider.Translate("has been Saved for Later") + ".");

                    PopupAnimationHelper.PopupAnimation(AnimationValues, InfoPopupRelativeLayout, AnimationDuration, 0);

                    _loadingSpinnerView.Visibility = ViewStates.Gone;
                });
            }
            catch (Exception e)
            {
                _loggingProvider.TrackEvent(nameof(ShoppingBagPhoneFragment), e.Message, methodName: nameof(ViewHolderAction_SaveForLaterClicked));
            }
        }

        private async Task ViewHolderAction_MoveToBagClicked(AppSavedItem savedItem, int? position)
        {
            try
            {
                Activity.RunOnUiThread(() => { _loadingSpinnerView.Visibility = ViewStates.Visible; });

                // Adds to the bag with a quantity of 1 before removing from saved items, so an
                // add that throws or is refused leaves the item saved. Null URL and chain become
                // empty strings.
                var bagItems = new List<BagItem>
                {
                    new BagItem
                    {
                        ItemNumber = savedItem.ItemNumber,
                        OptionNumber = savedItem.OptionCode,
                        Quantity = 1,
                        LinkedItemNo = savedItem.LinkedItemNo,
                        LinkedOptionNo = savedItem.LinkedOptionNo,
                        OriginUrl = savedItem.ItemUrl ?? string.Empty,
                        Chain = savedItem.Chain ?? string.Empty
                    }
                };

                // The flag is read right after the await, so only a completion signalled during
                // the awaited call counts as added.
                var added = false;
                await ViewModel.AddItemsToBagAsync(bagItems, source: SourceContextType.SaveForLater, onComplete: () => added = true);
                if (!added)
                {
                    Activity.RunOnUiThread(() => { _loadingSpinnerView.Visibility = ViewStates.Gone; });
                    return;
                }
                // Runs only after a confirmed add, with the added-to-bag notification action.
                await ViewModel.RemoveFromSavedForLater(savedItem, NotificationMessageAction.AddedToBag);

                Activity.RunOnUiThread(() =>
                {
                    InfoPopupTitle.Text = Resources.GetString(Resource.String.confirm_modal_title_addeded_to_bag);

                    var description = savedItem.ItemDescription;
                    if (_valueProvider.ShowBrandOnNotificationAlertBoxText && !string.IsNullOrEmpty(savedItem.Brand) &&
                        !description.StartsWith(savedItem.Brand))
                        description = savedItem.Brand + " " + description;

                    InfoPopupMessage.Text = (_translationProvider.Translate("Your item") + " " + description +
                                             " " + _translationProvider.Translate("has been moved to your shopping bag") + ".");

                    PopupAnimationHelper.PopupAnimation(AnimationValues, InfoPopupRelativeLayout, AnimationDuration, 0);

                    _loadingSpinnerView.Visibility = ViewStates.Gone;
                });
            }
            catch (Exception e)
            {
                // The spinner is hidden on failure too, so it never stays visible after an error
                // here.
                _loggingProvider.TrackEvent(nameof(ShoppingBagPhoneFragment), e.Message, methodName: nameof(ViewHolderAction_MoveToBagClicked));
                Activity.RunOnUiThread(() => { _loadingSpinnerView.Visibility = ViewStates.Gone; });
            }
        }


        /// <summary>
        /// Removes a saved item and shows a confirmation with the same brand-prefix rule as the
        /// other popups.
        /// </summary>
        private async Task ViewHolderAction_RemoveSaveForLaterClicked(AppSavedItem savedItem, int? position)
        {
            try
            {
                Activity.RunOnUiThread(() => { _loadingSpinnerView.Visibility = ViewStates.Visible; });

                await ViewModel.RemoveFromSavedForLater(savedItem, NotificationMessageAction.RemovedFromSaveForLater);

                Activity.RunOnUiThread(() =>
                {
                    InfoPopupTitle.Text = Resources.GetString(Resource.String.confirm_modal_title_item_removed);

                    var description = savedItem.ItemDescription;
                    if (_valueProvider.ShowBrandOnNotificationAlertBoxText && !string.IsNullOrEmpty(savedItem.Brand) &&
                        !description.StartsWith(savedItem.Brand))
                        description = savedItem.Brand + " " + description;

                    InfoPopupMessage.Text = (_translationProvider.Translate("Your item") + " " + description +
                                             " " + _translationProvider.Translate("has been removed from Saved for Later") + ".");

                    PopupAnimationHelper.PopupAnimation(AnimationValues, InfoPopupRelativeLayout, AnimationDuration, 0);

                    // The bag list adapter is notified after the removal.
                    _bagItemsRecyclerView.GetAdapter().NotifyDataSetChanged();

                    _loadingSpinnerView.Visibility = ViewStates.Gone;
                });
            }
            catch (Exception e)
            {
                _loggingProvider.TrackEvent(nameof(ShoppingBagPhoneFragment), e.Message, methodName: nameof(ViewHolderAction_RemoveSaveForLaterClicked));
            }
        }

        #region IShoppingBagPresenter

        /// <summary>
        /// Shows the close icon.
        /// </summary>
        public void ShowCloseBagImage()
        {
            _closeBagImageView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Invisible rather than Gone keeps the icon's space, so the rest of the header does not
        /// shift.
        /// </summary>
        public void HideCloseBagImage()
        {
            _closeBagImageView.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Runs on the UI thread. The label is "Continue Shopping" only when BagItems has exactly
        /// zero rows, and a null list counts as not equal to 0.
        /// </summary>
        public void UpdateCheckoutButtonState()
        {
            Activity.RunOnUiThread(() =>
            {
                // For example, an empty bag reads "Continue Shopping" and stays enabled, while two
                // rows with a quantity total of 0 read "Checkout" but are disabled at half
                // opacity.
                _checkoutButton.Text = ViewModel?.BagItems?.Count == 0
                    ? _translationProvider.Translate("Continue Shopping")
                    : _translationProvider.Translate("Checkout");

                UpdateEmptyBagTextView();

                // A null view model or a null list fails this check and falls to the enabled
                // branch.
                if (ViewModel?.BagItems?.Count > 0)
                {
                    if (ViewModel?.ItemQtyCount > 0)
                    {
                        _checkoutButton.Enabled = true;
                        _checkoutButton.Alpha = 1.0f;
                    }
                    else
                    {
                        _checkoutButton.Enabled = false;
                        _checkoutButton.Alpha = 0.5f;
                    }
                }
                else
                {
                    _checkoutButton.Enabled = true;
                    _checkoutButton.Alpha = 1.0f;
                }
            });
        }

        /// <summary>
        /// The spinner is shown and hidden within the same synchronous pass. The load timer is
        /// stopped on every call, not only the first.
        /// </summary>
        public void InitShoppingBag(bool isBagOpening = false)
        {
            _loadingSpinnerView.Visibility = ViewStates.Visible;

            // Set before SetupBagView and the viewed-analytics call, so both see the flag for this
            // render.
            ViewModel.ShouldSendMonetateAnalyticsEvent = isBagOpening;

            SetupBagView();

            SendViewedAnalyticsEvents(isBagOpening);

            _loadingSpinnerView.Visibility = ViewStates.Gone;

            _loggingProvider.StopTimerAction("Timer.ShoppingBag.Load.FullyLoaded");
        }

        /// <summary>
        /// Only rows of type BagItem that are currently laid out have view holders. Off-screen rows
        /// return null and are skipped.
        /// </summary>
        public void TurnOffEditModeForAll()
        {
            for (int x = 0; x < ViewModel.BagTableViewItems?.Count; x++)
            {
                if (ViewModel.BagTableViewItems[x].Type == BagCellType.BagItem)
                    (_bagItemsRecyclerView.FindViewHolderForLayoutPosition(x) as ShoppingBagPhoneItemViewHolder)
                        ?.TurnOffEditMode();
            }
        }

        /// <summary>
        /// Rebuilds the rows on the calling thread, then refreshes the list on the UI thread.
        /// </summary>
        public void UpdateBagItems()
        {
            ViewModel.BuildBagCellItems();
            Activity.RunOnUiThread(() =>
            {
                // Clearing the recycled pool keeps cached holders from being reused with stale
                // layouts after the rows change.
                _bagItemsRecyclerView.GetRecycledViewPool().Clear();
                _bagItemsRecyclerView.GetAdapter().NotifyDataSetChanged();
                _loadingSpinnerView.Visibility = ViewStates.Gone;
            });
        }

        /// <summary>
        /// Updates the button immediately and starts a session refresh that is not awaited.
        /// </summary>
        public void UpdateBagSessionState()
        {
            UpdateCheckoutButtonState();

            RefreshSessionBagAsync().FireAndForget();
        }

        #endregion

        #region Animation.IAnimationListener

        /// <summary>
        /// Hides the spinner when the slide animation ends.
        /// </summary>
        public void OnAnimationEnd(Animation animation)
        {
            _loadingSpinnerView.Visibility = ViewStates.Gone;
        }

        public void OnAnimationRepeat(Animation animation)
        {
        }

        /// <summary>
        /// Shows the spinner while the slide animation runs.
        /// </summary>
        public void OnAnimationStart(Animation animation)
        {
            _loadingSpinnerView.Visibility = ViewStates.Visible;
        }

        #endregion
    }
}
