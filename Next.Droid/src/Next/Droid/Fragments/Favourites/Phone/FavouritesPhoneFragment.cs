/*
 * Shows the favourites list in a RecyclerView, with a header count, an empty-list footer, sign-in
 * buttons, a feature-disabled panel and a loading spinner. The root view and adapter are built
 * once and reused, and each OnCreateView, OnStart and OnResume call refreshes the view model
 * items, header and footer. Message hub subscriptions run from OnStart until OnStop or Dispose,
 * and each message rebuilds or trims the list on the UI thread. Adding to the bag shows the
 * spinner and listens to the session until the bag update ends. It then opens a popover, and on
 * success the item is removed from favourites.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Adapters.Favourites.Phone;
using Next.Droid.Helpers;
using Next.Droid.Platform.Controls;
using TelmeZo.ViewModels;
using TelmeZo.ViewModels.ShoppingListViewModels;
using TinyMessenger;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Epm.RealtimeServices.RealtimePersonalisationService;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.Analytics;
using AlmeTix.Shared.Messages.Favourites;
using AlmeTix.Shared.Models.ShoppingList;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels.ShoppingListViewModels;
using ViewStates = Android.Views.ViewStates;

namespace Next.Droid.Fragments.Favourites.Phone
{
    /// <summary>
    /// ViewModel comes from the generic base. The fragment is its own click listener for both
    /// sign-in buttons.
    /// </summary>
    public class FavouritesPhoneFragment : BaseViewModelFragment<FavouritesPageViewModel>, View.IOnClickListener
    {
        /// <summary>
        /// Every service is resolved from Ioc.Default when the fragment is constructed.
        /// GetRequiredService throws if a type is not registered, so construction fails rather than
        /// leaving a null field.
        /// </summary>
        private readonly FavouritesDataContext _favouritesDataContext = ServiceProviderServiceExtensions.GetRequiredService<FavouritesDataContext>(Ioc.Default);
        private readonly IFirebaseStrings _firebaseStrings = ServiceProviderServiceExtensions.GetRequiredService<IFirebaseStrings>(Ioc.Default);
        private readonly IFeatureService _featureService = ServiceProviderServiceExtensions.GetRequiredService<IFeatureService>(Ioc.Default);
        private readonly IAnalyticsService _analyticsService = ServiceProviderServiceExtensions.GetRequiredService<IAnalyticsService>(Ioc.Default);
        private readonly ITinyMessengerHub _messageHub = ServiceProviderServiceExtensions.GetRequiredService<ITinyMessengerHub>(Ioc.Default);
        private readonly IStringProvider _stringProvider = ServiceProviderServiceExtensions.GetRequiredService<IStringProvider>(Ioc.Default);
        private readonly IEssentials _essentials = ServiceProviderServiceExtensions.GetRequiredService<IEssentials>(Ioc.Default);
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = ServiceProviderServiceExtensions.GetRequiredService<IAndroidLabelStyleApplicator>(Ioc.Default);
        private readonly IAndroidButtonStyleApplicator _androidButtonStyleApplicator = ServiceProviderServiceExtensions.GetRequiredService<IAndroidButtonStyleApplicator>(Ioc.Default);
        private readonly IAndroidViewStyleApplicator _viewStyleApplicator = ServiceProviderServiceExtensions.GetRequiredService<IAndroidViewStyleApplicator>(Ioc.Default);
        private readonly IClientSession _clientSession = ServiceProviderServiceExtensions.GetRequiredService<IClientSession>(Ioc.Default);
        private readonly ITranslationProvider _translationProvider = ServiceProviderServiceExtensions.GetRequiredService<ITranslationProvider>(Ioc.Default);
        private readonly ILoggingProvider _loggingProvider = ServiceProviderServiceExtensions.GetRequiredService<ILoggingProvider>(Ioc.Default);
        private readonly IRealtimePersonalisationService _realtimePersonalisationService = ServiceProviderServiceExtensions.GetRequiredService<IRealtimePersonalisationService>(Ioc.Default);

        private StartBaseActivity _parentPhoneAc;
        private RecyclerView _favouritesRecyclerView;
        /// <summary>
        /// Created once in OnCreateView and reattached to the RecyclerView whenever the list is
        /// reset, so its callbacks stay bound to this fragment.
        /// </summary>
        private FavouritesPhoneAdapter FavouritesAdapter;
        private TextView _favouritesItemCountHeader;
        private TextView _favouritesItemCountTextHeader;
        private TextView _favouritesFooterTitle;
        private TextView _offCopyTitleTextView;
        private TextView _offCopyTextView;
        private Button _favouritesLoginRegisterHeader, _favouritesSignInButton;
        private AndroidX.ConstraintLayout.Widget.ConstraintLayout _featureDisabledLayout;
        private NextLoadingSpinnerView _loadingSpinner;
        private LinearLayout _favouritesFooterLayout;
        private RelativeLayout _favouritesHeaderLayout;
        /// <summary>
        /// A null token means that message is not subscribed. EnableMessageSubscriptions checks for
        /// null so no message type is subscribed twice, and DisableMessageSubscriptions sets each
        /// token back to null.
        /// </summary>
        private TinyMessageSubscriptionToken _removedFromShoppingListToken;
        private TinyMessageSubscriptionToken _displayLoadingSpinnerToken;
        private TinyMessageSubscriptionToken _shoppingListUpdatedMessageToken;
        /// <summary>
        /// The most recent item passed to AddToBagFromFavouritesAction, overwritten on each add.
        /// The popover and the removal after a successful add both read it.
        /// </summary>
        private ShoppingListItem _itemAddedToBag;
        private AddToBagPopoverHelper _addToBagPopoverHelper;
        private Button _addToBagButton;
        /// <summary>
        /// Milliseconds from SystemClock.ElapsedRealtime. Starting at 0 lets the first click
        /// through as long as the device has been up more than three seconds.
        /// </summary>
        private long _lastClickTime = 0;
        private TinyMessageSubscriptionToken _loginStateChangedMessageToken;
        private ShoppingBagViewModel _bagViewModel;
        /// <summary>
        /// Cached root view, so later OnCreateView calls return the same instance without inflating
        /// or looking up views again.
        /// </summary>
        private View _mainFavouritesView;

        public override bool IsStaticViewModel => false;
        protected override int LayoutResource => Resource.Layout.FavouritesPageLayout;
        public override bool IsRootPage => true;

        public override void OnCreate(Bundle savedInstanceState)
        {
            // The exit transition is set before base.OnCreate and only when the CustomAnimations
            // feature is on.
            if (_featureService.IsFeatureActive("CustomAnimations"))
            {
                ExitTransition = AndroidX.Transitions.TransitionInflater.From(Context).InflateTransition(Resource.Transition.slide_left);
            }
            // Paired with StopTimerAction in OnStart, so the timer covers creation through the
            // first start.
            _loggingProvider.StartTimerAction("Timer.Favourites.Load.FullyLoaded");
            base.OnCreate(savedInstanceState);
            _bagViewModel = Ioc.Default.GetRequiredService<ShoppingBagViewModel>();
            _parentPhoneAc = Activity as StartBaseActivity;
            HidePrimaryNavigation = false;
            Title = string.Empty;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // All view lookups, listeners and the adapter are set up only on the first call. Later
            // calls skip to the refresh steps below.
            if (_mainFavouritesView == null)
            {
                _mainFavouritesView = base.OnCreateView(inflater, container, savedInstanceState);

                _favouritesItemCountHeader = _mainFavouritesView.FindViewById<TextView>(Resource.Id.FavouritesItemCountHeader);
                _favouritesItemCountTextHeader = _mainFavouritesView.FindViewById<TextView>(Resource.Id.FavouritesItemCountTextHeader);
                _favouritesLoginRegisterHeader = _mainFavouritesView.FindViewById<Button>(Resource.Id.FavouritesLoginRegisterHeader);
                _favouritesHeaderLayout = _mainFavouritesView.FindViewById<RelativeLayout>(Resource.Id.FavouritesHeaderLayout);
                _favouritesFooterLayout = _mainFavouritesView.FindViewById<LinearLayout>(Resource.Id.FavouritesFooterLayout);
                _favouritesFooterTitle = _mainFavouritesView.FindViewById<TextView>(Resource.Id.FavouritesFooterTitle);
                _loadingSpinner = _mainFavouritesView.FindViewById<NextLoadingSpinnerView>(Resource.Id.LoadingSpinner);
                _favouritesRecyclerView = _mainFavouritesView.FindViewById<RecyclerView>(Resource.Id.FavouritesTableView);
                _featureDisabledLayout = _mainFavouritesView.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.FeatureDisabledLayout);
                _addToBagButton = _mainFavouritesView.FindViewById<Button>(Resource.Id.favouritesCTAButton);
                _offCopyTitleTextView = _mainFavouritesView.FindViewById<TextView>(Resource.Id.OffCopyTitle);
                _offCopyTextView = _mainFavouritesView.FindViewById<TextView>(Resource.Id.OffCopyMessage);
                _favouritesSignInButton = _mainFavouritesView.FindViewById<Button>(Resource.Id.FavouritesSignInButton);

                _offCopyTextView.Text = _stringProvider.FavouritesOffMessage;
                _favouritesFooterTitle.Text = _stringProvider.FavouritesNoItemsMessage;

                //Set button touch listeners
                _favouritesLoginRegisterHeader.SetOnClickListener(this);
                _favouritesSignInButton.SetOnClickListener(this);

                //Create adapter
                FavouritesAdapter = new FavouritesPhoneAdapter(AddToBagFromFavouritesAction, RemoveFromFavouritesAction, ViewModel, HideKeyBoardAction);
                SetUpFavouritesContentRecyclerView();
            }

            // These run on every call, including when the cached view is reused, so the count and
            // footer match the current data each time the view is shown again.
            ApplyFavouritesFooterMessageStyling();
            ViewModel.BuildFavouriteTableViewItems();
            UpdateFavouritesHeaderCount();
            UpdateFavouritesFooter();
            
            return _mainFavouritesView;
        }

        public override void OnStart()
        {
            base.OnStart();

            SetFavouritesHeaderText();
            UpdateFavouritesFooter();
            // Subscriptions are live only between OnStart and OnStop, so messages arriving while
            // the fragment is stopped are not handled.
            EnableMessageSubscriptions();
            _clientSession.UpdateApplicationCookies();
            _loggingProvider.StopTimerAction("Timer.Favourites.Load.FullyLoaded");
        }

        public override void OnStop()
        {
            base.OnStop();

            // The cell models are cleared when stopped and rebuilt by BuildFavouriteTableViewItems
            // in OnCreateView and OnResume.
            ViewModel.RemoveAllCellModel();
            DisableMessageSubscriptions();
            ToolbarController?.RemoveToolbarTitleText();
            // Re-enables the parent activity's favourites button. That button is only available
            // when the host activity is a StartBaseActivity.
            if(_parentPhoneAc?.FavouritesImageButton != null)
            {
                _parentPhoneAc.FavouritesImageButton.Enabled = true;
            }
            HideKeyboard();
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
            // Without the tab bar, subscriptions are also dropped on back press.
            // DisableMessageSubscriptions can be called again later because it checks each token.
            if(!_featureService.IsFeatureActive("AndroidTabBar"))
            {
                DisableMessageSubscriptions();
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            ViewModel.RemoveAllCellModel();
            // Detaches the handler that AddToBagFromFavouritesAction may have attached. An add
            // that is still in progress when the fragment pauses will not open the popover.
            if (_clientSession.CurrentSession != null)
            {
                _clientSession.CurrentSession.PropertyChanged -= CurrentSession_PropertyChanged;
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            ViewModel.BuildFavouriteTableViewItems();
            SetFavouritesHeaderText();
            // The disabled panel shows only when the tab bar is active and no favourites feature
            // is active. For example, with the tab bar on and all favourites features off it is
            // Visible; with the tab bar off it is always Gone.
            _featureDisabledLayout.Visibility = _featureService.IsAnyFavouritesFeatureActive() || !_featureService.IsFeatureActive("AndroidTabBar")
                ? ViewStates.Gone : ViewStates.Visible;

            // The analytics publish is not awaited; its task is discarded.
            _ = _messageHub.PublishAsync(new AnalyticsMessage("Favourites"));

            // The synchronisation is queued on the main thread. Only after it completes are the
            // notification cells recomputed and the whole adapter refreshed.
            global::Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
            {
                await _favouritesDataContext.SynchroniseShoppingLists();
                ViewModel.SetNotificationCells();
                FavouritesAdapter.NotifyDataSetChanged();
            });

            _realtimePersonalisationService.RetrieveMasIdAsync().FireAndForget();
        }

        /// <summary>
        /// Subscriptions are dropped whether or not disposing is true. The adapter is disposed only
        /// on an explicit dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            DisableMessageSubscriptions();
            
            if (disposing)
            {
                FavouritesAdapter?.Dispose();
            }
        }

        private void EnableMessageSubscriptions()
        {
            // This is not guarded like the tokens below. It is matched by UnwatchProperty in
            // DisableMessageSubscriptions, and any change to FavouriteItems triggers a full
            // adapter refresh.
            ViewModel.WatchProperty(nameof(ViewModel.FavouriteItems), ReloadRecyclerView);

            if (_removedFromShoppingListToken == null)
            {
                _removedFromShoppingListToken = _messageHub.Subscribe<RemovedFromShoppingListMessage>(RemovedFromShoppingListMessageReceived);
            }
            if(_displayLoadingSpinnerToken == null)
            {
                _displayLoadingSpinnerToken = _messageHub.Subscribe<DisplayLoadingSpinnerMessage>(DisplayLoadingSpinnerMessageReceived);
            }
            if(_loginStateChangedMessageToken == null)
            {
                _loginStateChangedMessageToken = _messageHub.Subscribe<LoginStateChangeMessage>(LoginStateChangeMessageReceived);
            }
            if (_shoppingListUpdatedMessageToken == null)
            {
                _shoppingListUpdatedMessageToken = _messageHub.Subscribe<ShoppingListUpdatedMessage>(ShoppingListUpdatedMessageReceived);
            }
        }

        private void ShoppingListUpdatedMessageReceived(ShoppingListUpdatedMessage obj)
        {
            RebuildFavourites();
        }

        /// <summary>
        /// Shared by the shopping-list-updated and login-change messages. It rebuilds the list and
        /// header on the UI thread, and its final step hides the spinner that the add-to-bag flow
        /// showed.
        /// </summary>
        private void RebuildFavourites()
        {
            Activity.RunOnUiThread(() =>
            {
                ResetFavouritesContentRecyclerView();// Reset RecyclerView to fix phantom items down scaming
                ViewModel.BuildFavouriteTableViewItems();
                ShowSignInRegisterButton();
                UpdateFavouritesHeaderCount();
                UpdateFavouritesFooter();
                ChangeSpinnerVisibility(false);
            });
        }

        private void LoginStateChangeMessageReceived(LoginStateChangeMessage message)
        {
            RebuildFavourites();
        }

        /// <summary>
        /// Refreshes every row rather than a single position, because the watched property gives no
        /// index.
        /// </summary>
        private void ReloadRecyclerView()
        {
            _essentials.BeginInvokeOnMainThread(() =>
            {
                FavouritesAdapter.NotifyDataSetChanged();
            });
        }

        /// <summary>
        /// Detaching the adapter and layout manager makes the RecyclerView drop its current item
        /// views. The same adapter is then reattached with a new vertical LinearLayoutManager
        /// scrolled to the top.
        /// </summary>
        private void ResetFavouritesContentRecyclerView()
        {
            _essentials.BeginInvokeOnMainThread(() => {
                _favouritesRecyclerView.SetAdapter(null);
                _favouritesRecyclerView.SetLayoutManager(null);
                SetUpFavouritesContentRecyclerView();
                FavouritesAdapter.NotifyDataSetChanged();
            });
        }

        /// <summary>
        /// Each token is unsubscribed, disposed and nulled, so a later EnableMessageSubscriptions
        /// subscribes again. Repeat calls leave the tokens unchanged.
        /// </summary>
        private void DisableMessageSubscriptions()
        {
            if (_removedFromShoppingListToken != null)
            {
                _messageHub.Unsubscribe<RemovedFromShoppingListMessage>(_removedFromShoppingListToken);
                _removedFromShoppingListToken?.Dispose();
                _removedFromShoppingListToken = null;
            }
            if (_displayLoadingSpinnerToken != null)
            {
                _messageHub.Unsubscribe<DisplayLoadingSpinnerMessage>(_displayLoadingSpinnerToken);
                _displayLoadingSpinnerToken?.Dispose();
                _displayLoadingSpinnerToken = null;
            }
            if (_loginStateChangedMessageToken != null)
            {
                _messageHub.Unsubscribe<LoginStateChangeMessage>(_loginStateChangedMessageToken);
                _loginStateChangedMessageToken?.Dispose();
                _loginStateChangedMessageToken = null;
            }
            if (_shoppingListUpdatedMessageToken != null)
            {
                _messageHub.Unsubscribe<ShoppingListUpdatedMessage>(_shoppingListUpdatedMessageToken);
                _shoppingListUpdatedMessageToken?.Dispose();
                _shoppingListUpdatedMessageToken = null;
            }
            ViewModel.UnwatchProperty(nameof(ViewModel.FavouriteItems), ReloadRecyclerView);
        }

        private void UpdateFavouritesFooter()
        {
            _essentials.BeginInvokeOnMainThread(() =>
            {
                // The empty-list footer is hidden only when the count is above zero. For example,
                // 3 items gives Gone and 0 items gives Visible. A missing data context, list or
                // item collection makes the comparison false, so the footer shows.
                _favouritesFooterLayout.Visibility = _favouritesDataContext?.Favourites?.ShoppingListItems?.Count > 0 ? ViewStates.Gone : ViewStates.Visible;
            });
        }

        private void SetUpFavouritesContentRecyclerView()
        {
            _favouritesRecyclerView.SetAdapter(FavouritesAdapter);
            _favouritesRecyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false));
            _favouritesRecyclerView.ScrollToPosition(0);
        }

        private void SetFavouritesHeaderText()
        {
            UpdateFavouritesHeaderCount();
            ShowSignInRegisterButton();
            ApplyFavouritesHeaderStyling();
            ApplyFavouritesLoginRegisterButtonStyling();
        }

        private void UpdateFavouritesHeaderCount()
        {
            _essentials.BeginInvokeOnMainThread(() =>
            {
                _favouritesItemCountHeader.Text = _stringProvider.FavouritesTitle;
                // Produces text such as "  (12/150)". A missing item collection counts as 0 and a
                // missing limit falls back to 150, so with no favourites loaded the text is "
                // (0/150)".
                _favouritesItemCountTextHeader.Text = $"  ({(_favouritesDataContext?.Favourites?.ShoppingListItems?.Count ?? 0)}/{_favouritesDataContext?.Favourites?.MaximumLimit ?? 150})";
            });
        }

        private void ApplyFavouritesHeaderStyling()
        {
            _essentials.BeginInvokeOnMainThread(() =>
            {
                // SetFavouritesHeaderText calls ShowSignInRegisterButton first, which also sets
                // this button's text, to the sign-in title. The text that remains is whichever
                // queued block runs last.
                _favouritesLoginRegisterHeader.Text = _translationProvider.Translate(Resources.GetString(Resource.String.favourites_login_register));
                _favouritesSignInButton.Text = _stringProvider.FavouritesSignInButtonTitle;

                // The chained assignment gives both sign-in buttons the same visibility. They are
                // hidden when the session is logged in or soft logged in, and shown otherwise.
                _favouritesSignInButton.Visibility = _favouritesLoginRegisterHeader.Visibility = _clientSession.IsLoggedIn || _clientSession.IsSoftLoggedIn ? ViewStates.Gone : ViewStates.Visible;
            });

            // These style calls run directly on the calling thread, outside the queued block
            // above.
            _labelStyleApplicator.ApplyStyle(_favouritesItemCountHeader, "FavouritesCountTitleTextLabel");
            _labelStyleApplicator.ApplyStyle(_favouritesItemCountTextHeader, "FavouritesCountTextLabel");
            _labelStyleApplicator.ApplyStyle(_offCopyTitleTextView, "FavouritesOffTitleLabel");
            _labelStyleApplicator.ApplyStyle(_offCopyTextView, "FavouritesOffMessageLabel");
            _viewStyleApplicator.ApplyStyle(_favouritesHeaderLayout, "FavouritesCountHeaderBackground");
            _androidButtonStyleApplicator.ApplyStyle(_favouritesSignInButton, "FavouritesSignInButton");
        }

        private void ApplyFavouritesFooterMessageStyling()
        {
            _labelStyleApplicator.ApplyStyle(_favouritesFooterTitle, "FavouritesEmptyTableViewCellLabel");
        }

        private void ApplyFavouritesLoginRegisterButtonStyling()
        {
            _androidButtonStyleApplicator.ApplyStyle(_favouritesLoginRegisterHeader, "FavouritesSignInButton");
        }

        private void ShowSignInRegisterButton()
        {
            _essentials.BeginInvokeOnMainThread(() =>
            {
                _favouritesLoginRegisterHeader.Text = _stringProvider.FavouritesSignInButtonTitle;
                _favouritesLoginRegisterHeader.Visibility = _clientSession.IsLoggedIn || _clientSession.IsSoftLoggedIn ? ViewStates.Gone : ViewStates.Visible;                
            });
        }

        /// <summary>
        /// Shows the spinner, starts the add through the data context and remembers the item. It
        /// then waits on the session's PropertyChanged for the bag update to finish. With no
        /// current session no handler is attached, and the spinner stays until another message
        /// hides it.
        /// </summary>
        protected void AddToBagFromFavouritesAction(ShoppingListItem favouritesItem, int position)
        {
            ChangeSpinnerVisibility(true);

            _favouritesDataContext.AddToBag(favouritesItem);

            _itemAddedToBag = favouritesItem;

            if (_clientSession.CurrentSession != null)
            {
                _clientSession.CurrentSession.PropertyChanged += CurrentSession_PropertyChanged;
            }
        }

        private void CurrentSession_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Acts only on Bag or BagUpdateInProgress changes, and only once BagUpdateInProgress
            // is false, so intermediate changes during the update are ignored.
            if (e.PropertyName == nameof(_clientSession.CurrentSession.Bag) || e.PropertyName == nameof(_clientSession.CurrentSession.BagUpdateInProgress))
            {
                if (!_clientSession.CurrentSession.BagUpdateInProgress)
                {
                    LaunchConfirmationPopUp();
                }
            }
        }

        public void LaunchConfirmationPopUp()
        {
            // The handler is detached first so that later bag changes do not open the popover
            // again for the same add.
            _clientSession.CurrentSession.PropertyChanged -= CurrentSession_PropertyChanged;

            // A new helper is created only when the bag view model was resolved. Otherwise any
            // helper from an earlier add is reused.
            if (_bagViewModel != null)
            {
                _addToBagPopoverHelper = new AddToBagPopoverHelper(this);
            }

            if (_addToBagPopoverHelper != null)
            {
                _addToBagPopoverHelper.AddToBagCompleteDelegate += AddToBagSuccess;
                _addToBagPopoverHelper.AddToBagFailedDelegate += AddToBagFailed;
                // The item number and selected option code may be null if no item was recorded.
                // The third argument is passed as an empty string.
                _addToBagPopoverHelper.ShowPopover(_itemAddedToBag?.ItemNumber, _itemAddedToBag?.SelectedOptionCode(), "");
            }
        }

        /// <summary>
        /// Unhooks both popover delegates so the helper does not call back again. It then starts
        /// removing the added item from favourites without awaiting the result.
        /// </summary>
        public void AddToBagSuccess()
        {
            if (_addToBagPopoverHelper != null)
            {
                _addToBagPopoverHelper.AddToBagCompleteDelegate -= AddToBagSuccess;
                _addToBagPopoverHelper.AddToBagFailedDelegate -= AddToBagFailed;
            }

            if (_itemAddedToBag != null)
            {
                _favouritesDataContext.RemoveFavourite(_itemAddedToBag.ItemNumber, _itemAddedToBag.ItemDescription, _itemAddedToBag.OptionCode, SourceContextType.FromAndroidApplication, null, true).FireAndForget();
            }
        }

        /// <summary>
        /// Unhooks both popover delegates and hides the spinner shown when the add began.
        /// </summary>
        public void AddToBagFailed()
        {
            if (_addToBagPopoverHelper != null)
            {
                _addToBagPopoverHelper.AddToBagCompleteDelegate -= AddToBagSuccess;
                _addToBagPopoverHelper.AddToBagFailedDelegate -= AddToBagFailed;
            }

            ChangeSpinnerVisibility(false);
        }

        /// <summary>
        /// Removal is not awaited. A null item passes null for its number, description and option
        /// code.
        /// </summary>
        protected void RemoveFromFavouritesAction(ShoppingListItem favouritesItem, int position)
        {
            _favouritesDataContext.RemoveFavourite(favouritesItem?.ItemNumber, favouritesItem?.ItemDescription, favouritesItem?.OptionCode, SourceContextType.FromAndroidApplication, null, false).FireAndForget();
        }

        /// <summary>
        /// The index is taken before the item is removed from the view model, so NotifyItemRemoved
        /// receives the row's old position and only that row is removed rather than the whole list
        /// reloading. An item not in the list (index -1) changes nothing.
        /// </summary>
        private void RemovedFromShoppingListMessageReceived(RemovedFromShoppingListMessage message)
        {
            Activity.RunOnUiThread(() =>
            {
                int index = ViewModel.ShoppingListItemIndex(message.Item);

                if (index > -1)
                {
                    SetFavouritesHeaderText();
                    ViewModel.RemoveShoppingListItem(message.Item);
                    FavouritesAdapter.NotifyItemRemoved(index);
                    UpdateFavouritesFooter();
                }
            });

            // This check runs on the message's thread, outside the queued UI block above.
            if (ViewModel.NotificationCells.Contains(FavouritesNotificationType.ItemsExceeded))
            {
                UpdateItemsExceededNotification();
            }
        }

        private void UpdateItemsExceededNotification()
        {
            Activity.RunOnUiThread(() =>
            {
                // The index within NotificationCells is the position passed to the adapter for
                // this cell.
                int index = ViewModel.NotificationCells.FindIndex(x => x.Equals(FavouritesNotificationType.ItemsExceeded));
                // The notice is removed once the item count is back within the limit. For example,
                // with a limit of 150 and the count falling from 151 to 150, the cell goes. A null
                // FavouriteItems makes the comparison false, and the cell stays.
                if (index > -1 && (ViewModel.FavouriteItems?.Count <= _favouritesDataContext.MaximumLimit()))
                {
                    ViewModel.RemoveNotificationCell(FavouritesNotificationType.ItemsExceeded);
                    FavouritesAdapter.NotifyItemRemoved(index);
                }
            });
        }

        protected void HideKeyBoardAction()
        {
            HideKeyboard();
        }

        private void DisplayLoadingSpinnerMessageReceived(DisplayLoadingSpinnerMessage message)
        {
            ChangeSpinnerVisibility(message.DisplayState);
        }

        /// <summary>
        /// Does nothing if the fragment is no longer attached to an activity or the spinner was
        /// never found.
        /// </summary>
        private void ChangeSpinnerVisibility(bool isVisible)
        {
            Activity?.RunOnUiThread(() =>
            {
                if(_loadingSpinner != null)
                {
                    _loadingSpinner.Visibility = isVisible ? ViewStates.Visible : ViewStates.Gone;
                }
            });
        }

        /// <summary>
        /// Only the two sign-in buttons are handled, with a 3000 ms debounce. A click at 10000 ms
        /// followed by one at 12000 ms ignores the second, while a click at 13000 ms or later goes
        /// through.
        /// </summary>
        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.FavouritesSignInButton || v.Id == Resource.Id.FavouritesLoginRegisterHeader) 
            {
                if(SystemClock.ElapsedRealtime() - _lastClickTime < 3000)
                {
                    return;
                }

                _lastClickTime = SystemClock.ElapsedRealtime();

                HideKeyboard();
                if (_featureService.IsFeatureActive("AndroidTabBar"))
                {
                    (Activity as StartTabbedActivity)?.SwitchTab(ValvaVexTab.MyAccount);
                }
                else
                {
                    // Without the tab bar, My Account is opened by publishing a message. The
                    // publish is not awaited.
                    _messageHub.PublishAsync(new MyAccountMessage(MyAccountMessageInstruction.Open));
                }
            }
        }

        /// <summary>
        /// Title was set to an empty string in OnCreate, so this sets an empty toolbar title.
        /// OnStop removes the title text again.
        /// </summary>
        public override void OnVisible()
        {
            ToolbarController?.SetToolbarTitle(Title, true);
        }
    }
}
