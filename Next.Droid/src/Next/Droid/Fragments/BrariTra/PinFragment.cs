/*
 * Runs a PIN entry screen: a ten-digit keypad, up to four filled dots, cancel and delete labels,
 * and a loading spinner with success text, all driven by a pin-entry view model. OnCreateView
 * binds the views, styles them and wires the clicks, and digit presses are passed to the view
 * model. OnResume registers property watchers and a message hub subscription, then calls each
 * handler once so the views match the current view model state; OnPause removes them again.
 * Handlers swap the keypad for the spinner, shake the dots on a mismatch, open sign-out alerts,
 * show a card screen after sign-in, or add a hidden web fragment that logs in automatically.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.Fragment.App;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities;
using Next.Droid.Activities.Start;
using Next.Droid.Fragments.Web;
using Next.Droid.Platform.Enumerations;
using TelmeZo.Enumerations.Braritra;
using TelmeZo.Infrastructure;
using TelmeZo.Messages.Braritra;
using TelmeZo.Models;
using TelmeZo.ViewModels.Braritra;
using System.Threading.Tasks;
using TinyMessenger;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid.Fragments.BrariTra
{
    public class PinFragment : BaseBrariTraViewModelFragment<BrariTraPinEntryViewModel>
    {
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        /// <summary>
        /// Resolved from the Ioc container once per instance, when the fragment is constructed;
        /// ApplyStyles uses the two style applicators.
        /// </summary>
        private readonly IAndroidButtonStyleApplicator _buttonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly AlmeTix.Shared.Providers.IFontProvider _fontProvider = Ioc.Default.GetRequiredService<AlmeTix.Shared.Providers.IFontProvider>();
        protected override int LayoutResource => Resource.Layout.braritra_pin_entry;

        /// <summary>
        /// Public, unlike the other views; looked up in FindViewsById but not otherwise used in
        /// this class.
        /// </summary>
        public Android.Widget.TextView RightToolBarTextView;
        protected AndroidX.ConstraintLayout.Widget.ConstraintLayout PinConstraintLayout;

        /// <summary>
        /// The four empty dot images are shown and hidden with the keypad by ToggleAllPinElements.
        /// </summary>
        protected Android.Widget.ImageView PinEntryEmptyOne;
        protected Android.Widget.ImageView PinEntryEmptyTwo;
        protected Android.Widget.ImageView PinEntryEmptyThree;
        protected Android.Widget.ImageView PinEntryEmptyFour;
        protected Android.Widget.RelativeLayout LocalNavigationBar { get; set; }
        /// <summary>
        /// The four fill images sit over the empty dots. PinEntryChanged reveals them by PIN
        /// length, and PinEntryFailed shakes them.
        /// </summary>
        protected Android.Widget.ImageView PinEntryFillOne;
        protected Android.Widget.ImageView PinEntryFillTwo;
        protected Android.Widget.ImageView PinEntryFillThree;
        protected Android.Widget.ImageView PinEntryFillFour;
        protected Android.Widget.TextView TitleLabel;

        protected Android.Widget.TextView DeleteButton;
        protected Android.Widget.TextView CancelButton;
        protected Android.Widget.TextView SuccessText;

        protected Android.Widget.FrameLayout BackgroundLoadingContainer;

        /// <summary>
        /// Set when an authentication message starts a background login. OnPause and
        /// DismissWebFragment use it to stop watching LogInComplete.
        /// </summary>
        private BrariTraWebFragment _webFragment;

        /// <summary>
        /// Public flag set by whoever creates the fragment. When true, busy state shows no spinner,
        /// no web login starts, the toolbar back action goes to the host activity, and the value is
        /// copied to the CardFragment opened after sign-in.
        /// </summary>
        public bool ContingencyEnabled;

        protected Next.Droid.Platform.Controls.BrariTraSuccessLoadingSpinner LoadingSpinner;
        /// <summary>
        /// Message hub subscription made in DoSubscriptions and disposed in Removesubscriptions, so
        /// PIN authentication messages only arrive while the fragment is resumed.
        /// </summary>
        private TinyMessageSubscriptionToken _brariTraLoggedInToken;
        /// <summary>
        /// Loaded once in OnCreateView and shared by all four fill dots when a PIN mismatch is
        /// shown.
        /// </summary>
        private Animation _shakeAnimation;

        private ImageButton _closeImageButton;

        private Button _btnZero;
        private Button _btnOne;
        private Button _btnTwo;
        private Button _btnThree;
        private Button _btnFour;
        private Button _btnFive;
        private Button _btnSix;
        private Button _btnSeven;
        private Button _btnEight;
        private Button _btnNine;
        /// <summary>
        /// True during the two-second card setup phase of OnResume. MessageChanged and
        /// IsBusyChanged check it so view model updates can neither replace the setup title nor
        /// show the keypad early.
        /// </summary>
        private bool _cardSettingUp;
        /// <summary>
        /// Set by both sign-out alerts before SignOutUser runs, so a success change raised during
        /// sign-out does not open the CardFragment.
        /// </summary>
        private bool _isSigningOut = false;

        public PinFragment()
        {
        }

        /// <summary>
        /// Constructor with the signature the Xamarin.Android runtime uses when it wraps an
        /// existing Java instance.
        /// </summary>
        public PinFragment(System.IntPtr intPtr, JniHandleOwnership jniHandleOwnership)
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// FindViewsById must run first, because ApplyStyles, SetOnClickListeners and the lines
        /// below all use the fields it fills.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            FindViewsById(view);
            ApplyStyles();
            SetOnClickListeners();

            LocalNavigationBar.Visibility = ViewStates.Gone;

            // The animation is loaded with the container's context.
            _shakeAnimation = AnimationUtils.LoadAnimation(container.Context, Resource.Animation.shake_animation);

            _closeImageButton.SetImageResource(Resource.Drawable.close_button);

            return view;
        }

        /// <summary>
        /// async void, as a lifecycle override must be. Code after the await runs later, when the
        /// delay ends, not while Android is resuming the fragment.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();

            // Force a config change when the fragment appears, in case the orientation lock wasn't removed properly
            Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.UserLandscape;
            Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;

            // Watchers only react to later changes, so each handler is then called once to apply
            // the view model's current values.
            DoSubscriptions();
            MessageChanged();
            PinEntryChanged();
            IsLeftButtonVisibleChanged();
            LeftButtonTextChanged();
            RightButtonTextChanged();
            IsRightButtonVisibleChanged();
            IsSuccessVisibleChanged();
            IsBusyChanged();

            // CreateNew hides the back button, SignIn and Update show Back, and any other style
            // leaves the back button as it was.
            switch (ViewModel.PresentationStyle)
            {
                case PinEntryPresentationStyle.CreateNew:
                    UpdateBack(BackButtonState.Hidden);
                    break;
                case PinEntryPresentationStyle.SignIn:
                case PinEntryPresentationStyle.Update:
                    UpdateBack(BackButtonState.Back);
                    break;
            }

            HideRightToolBarButton();

            // For a new card the screen first shows "Card Setup" with the spinner and success
            // text. Two seconds later it switches to "PIN Setup" with the keypad.
            if (ViewModel?.PresentationStyle == PinEntryPresentationStyle.CreateNew)
            {
                SetTitleText("Card Setup");
                SuccessText.Text = "Card successfully activated";
                ToggleAllPinElements(ViewStates.Gone);
                ToggleLoadingElements(ViewStates.Visible);
                _cardSettingUp = true;

                // ContinueWith runs the callback on a pool thread, so the UI changes are sent back
                // through RunOnUiThread. Activity? skips them if the fragment was detached during
                // the delay. _cardSettingUp is cleared in the same UI callback, so the guarded
                // handlers resume only once the keypad is back.
                await Task.Delay(2000).ContinueWith(arg =>
                {
                    Activity?.RunOnUiThread(() =>
                    {
                        _cardSettingUp = false;
                        SetTitleText("PIN Setup");
                        ToggleAllPinElements(ViewStates.Visible);
                        ToggleLoadingElements(ViewStates.Gone);
                    });
                });
            }
        }

        /// <summary>
        /// Undoes DoSubscriptions so handlers don't touch the views while paused. Without it, each
        /// resume would register every watcher again.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();
            Removesubscriptions();

            // Drops the LogInComplete watch if a background login is still in progress, so
            // DismissWebFragment is not called while paused.
            _webFragment?.ViewModel?.UnwatchProperty(nameof(BrariTraWebViewViewModel.LogInComplete), DismissWebFragment);
        }

        private void FindViewsById(View view)
        {
            PinConstraintLayout = view.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.braritra_pin_constraint_layout);
            LoadingSpinner = view.FindViewById<Next.Droid.Platform.Controls.BrariTraSuccessLoadingSpinner>(Resource.Id.braritra_success_loading_spinner);
            BackgroundLoadingContainer = view.FindViewById<FrameLayout>(Resource.Id.background_loading_container);
            PinEntryEmptyOne = view.FindViewById<ImageView>(Resource.Id.pin_entry_empty_one);
            PinEntryEmptyTwo = view.FindViewById<ImageView>(Resource.Id.pin_entry_empty_two);
            PinEntryEmptyThree = view.FindViewById<ImageView>(Resource.Id.pin_entry_empty_three);
            PinEntryEmptyFour = view.FindViewById<ImageView>(Resource.Id.pin_entry_empty_four);
            LocalNavigationBar = view.FindViewById<RelativeLayout>(Resource.Id.local_navigation_bar);
            PinEntryFillOne = view.FindViewById<ImageView>(Resource.Id.pin_entry_fill_one);
            PinEntryFillTwo = view.FindViewById<ImageView>(Resource.Id.pin_entry_fill_two);
            PinEntryFillThree = view.FindViewById<ImageView>(Resource.Id.pin_entry_fill_three);
            PinEntryFillFour = view.FindViewById<ImageView>(Resource.Id.pin_entry_fill_four);
            SuccessText = view.FindViewById<TextView>(Resource.Id.success_text);
            TitleLabel = view.FindViewById<TextView>(Resource.Id.title_label);
            CancelButton = view.FindViewById<TextView>(Resource.Id.cancel_button);
            DeleteButton = view.FindViewById<TextView>(Resource.Id.delete_button);
            _btnZero = view.FindViewById<Button>(Resource.Id.btn_zero);
            _btnOne = view.FindViewById<Button>(Resource.Id.btn_one);
            _btnTwo = view.FindViewById<Button>(Resource.Id.btn_two);
            _btnThree = view.FindViewById<Button>(Resource.Id.btn_three);
            _btnFour = view.FindViewById<Button>(Resource.Id.btn_four);
            _btnFive = view.FindViewById<Button>(Resource.Id.btn_five);
            _btnSix = view.FindViewById<Button>(Resource.Id.btn_six);
            _btnSeven = view.FindViewById<Button>(Resource.Id.btn_seven);
            _btnEight = view.FindViewById<Button>(Resource.Id.btn_eight);
            _btnNine = view.FindViewById<Button>(Resource.Id.btn_nine);
            _closeImageButton = view.FindViewById<ImageButton>(Resource.Id.close_image_button);
            RightToolBarTextView = view.FindViewById<TextView>(Resource.Id.right_toolbar_text_view);
        }

        /// <summary>
        /// The title, cancel, delete and success labels each get their own named label style, and
        /// every digit button gets the same button style.
        /// </summary>
        private void ApplyStyles()
        {
            _labelStyleApplicator.ApplyStyle(TitleLabel, "BrariTraPinSetupTitleLabel");
            _labelStyleApplicator.ApplyStyle(CancelButton, "BrariTraPinSetupBottomLabel");
            _labelStyleApplicator.ApplyStyle(DeleteButton, "BrariTraPinSetupBottomLabel");
            _labelStyleApplicator.ApplyStyle(SuccessText, "BrariTraPinSetupSuccessLabel");

            _buttonStyleApplicator.ApplyStyle(_btnZero, "BrariTraPinButton");
            _buttonStyleApplicator.ApplyStyle(_btnOne, "BrariTraPinButton");
            _buttonStyleApplicator.ApplyStyle(_btnTwo, "BrariTraPinButton");
            _buttonStyleApplicator.ApplyStyle(_btnThree, "BrariTraPinButton");
            _buttonStyleApplicator.ApplyStyle(_btnFour, "BrariTraPinButton");
            _buttonStyleApplicator.ApplyStyle(_btnFive, "BrariTraPinButton");
            _buttonStyleApplicator.ApplyStyle(_btnSix, "BrariTraPinButton");
            _buttonStyleApplicator.ApplyStyle(_btnSeven, "BrariTraPinButton");
            _buttonStyleApplicator.ApplyStyle(_btnEight, "BrariTraPinButton");
            _buttonStyleApplicator.ApplyStyle(_btnNine, "BrariTraPinButton");
        }

        /// <summary>
        /// Every digit button uses NumericButtonClicked, which reads the digit from the pressed
        /// button's text, so no per-button value is needed.
        /// </summary>
        private void SetOnClickListeners()
        {
            _btnZero.Click += async (Sender, args) => await NumericButtonClicked(Sender, args);
            _btnOne.Click += async (Sender, args) => await NumericButtonClicked(Sender, args);
            _btnTwo.Click += async (Sender, args) => await NumericButtonClicked(Sender, args);
            _btnThree.Click += async (Sender, args) => await NumericButtonClicked(Sender, args);
            _btnFour.Click += async (Sender, args) => await NumericButtonClicked(Sender, args);
            _btnFive.Click += async (Sender, args) => await NumericButtonClicked(Sender, args);
            _btnSix.Click += async (Sender, args) => await NumericButtonClicked(Sender, args);
            _btnSeven.Click += async (Sender, args) => await NumericButtonClicked(Sender, args);
            _btnEight.Click += async (Sender, args) => await NumericButtonClicked(Sender, args);
            _btnNine.Click += async (Sender, args) => await NumericButtonClicked(Sender, args);

            // The cancel label runs the view model's left button action, whatever that label's
            // text is at the time.
            CancelButton.Click += async (sender, Args) => await ViewModel.LeftButtonAction();
            // Delete only runs the right button action when at least one digit is entered. On an
            // empty entry it just dims the label to 0.3 alpha and does nothing else.
            DeleteButton.Click += async (Sender, Args) =>
            {
                if (ViewModel.PinEntry.Length > 0)
                {
                    DeleteButton.Alpha = 1.0f;
                    await ViewModel.RightButtonAction();
                }
                else
                {
                    DeleteButton.Alpha = 0.3f;

                }
            };
        }

        /// <summary>
        /// Appends the pressed button's text to the current entry and gives the result to the view
        /// model. For example, PinEntry "12" and button "3" give SetPinEntry("123"). The view model
        /// decides what a full entry triggers. A sender that is not a Button gives a null reference
        /// here.
        /// </summary>
        private async Task NumericButtonClicked(object sender, System.EventArgs e)
        {
            var button = sender as Button;
            await ViewModel.SetPinEntry(ViewModel.PinEntry + button.Text);
        }

        /// <summary>
        /// The title label takes Message, while SetTitleText receives Title. The SetTitleText call
        /// is skipped during card setup, so the "Card Setup" text stays.
        /// </summary>
        private void MessageChanged()
        {
            Activity.RunOnUiThread(() =>
            {
                TitleLabel.Text = ViewModel.Message;
                if (!_cardSettingUp)
                {
                    SetTitleText(ViewModel.Title);
                }
            });
        }

        /// <summary>
        /// Shows one fill dot per entered digit. For example, length 2 shows the first two and
        /// hides the other two. Invisible is used instead of Gone so the dot row keeps its layout.
        /// </summary>
        private void PinEntryChanged()
        {
            Activity.RunOnUiThread(() =>
            {
                PinEntryFillOne.Visibility = ViewModel.PinEntry.Length >= 1 ? ViewStates.Visible : ViewStates.Invisible;
                PinEntryFillTwo.Visibility = ViewModel.PinEntry.Length >= 2 ? ViewStates.Visible : ViewStates.Invisible;
                PinEntryFillThree.Visibility = ViewModel.PinEntry.Length >= 3 ? ViewStates.Visible : ViewStates.Invisible;
                PinEntryFillFour.Visibility = ViewModel.PinEntry.Length >= 4 ? ViewStates.Visible : ViewStates.Invisible;
            });
        }

        /// <summary>
        /// Shakes only when the flag is true. The flag is then always reset to false so the next
        /// mismatch is a new change. If the reset notifies this watcher again, the flag is already
        /// false and no animation runs.
        /// </summary>
        private void PinEntryFailed()
        {
            if (ViewModel.PinMatchFailed)
            {
                Activity.RunOnUiThread(() =>
                {
                    PinEntryFillOne.StartAnimation(_shakeAnimation);
                    PinEntryFillTwo.StartAnimation(_shakeAnimation);
                    PinEntryFillThree.StartAnimation(_shakeAnimation);
                    PinEntryFillFour.StartAnimation(_shakeAnimation);
                });
            }
            ViewModel.PinMatchFailed = false;
        }

        /// <summary>
        /// During card setup busy changes are ignored. Otherwise busy hides the keypad and, outside
        /// contingency mode, shows the spinner; not busy restores the keypad and hides the spinner.
        /// The toggle methods marshal to the UI thread themselves.
        /// </summary>
        private void IsBusyChanged()
        {
            if (!_cardSettingUp)
            {
                if (ViewModel.IsBusy)
                {
                    ToggleAllPinElements(ViewStates.Gone);

                    if (!ContingencyEnabled)
                        ToggleLoadingElements(ViewStates.Visible);
                }
                else
                {
                    ToggleAllPinElements(ViewStates.Visible);
                    ToggleLoadingElements(ViewStates.Gone);
                }
            }
        }

        /// <summary>
        /// Only a change to true does anything. With a stored card number, the SignIn style and no
        /// sign-out in progress, a cached-mode CardFragment replaces the content of
        /// braritra_fragment_frame. Any other case swaps the keypad for the success text and
        /// spinner.
        /// </summary>
        private void IsSuccessVisibleChanged()
        {
            if (ViewModel.IsSuccessVisible)
            {
                if (!string.IsNullOrEmpty(ClientSession.Current?.BrariTraAccountDetails?.CardNumber) && ViewModel.PresentationStyle == PinEntryPresentationStyle.SignIn && !_isSigningOut)
                {
                    var pinFragment = new CardFragment();
                    pinFragment.ContingencyEnabled = ContingencyEnabled;
                    pinFragment.CachedMode = true;

                    AndroidX.Fragment.App.FragmentTransaction fragTransaction = ChildFragmentManager.BeginTransaction();
                    // The transaction uses ChildFragmentManager, so the frame is looked up inside
                    // this fragment's own view.
                    fragTransaction.Replace(Resource.Id.braritra_fragment_frame, pinFragment, "");
                    fragTransaction.Commit();
                }
                else
                {
                    ToggleAllPinElements(ViewStates.Gone);
                    ToggleLoadingElements(ViewStates.Visible);
                }
            }
        }

        /// <summary>
        /// Shows or hides every keypad element together. The fill dots are set to Gone in both
        /// cases, so after the keypad returns they stay hidden until PinEntryChanged runs again.
        /// Does nothing if the fragment has no activity.
        /// </summary>
        public void ToggleAllPinElements(ViewStates viewState)
        {
            Activity?.RunOnUiThread(() =>
            {
                _btnZero.Visibility = viewState;
                _btnOne.Visibility = viewState;
                _btnTwo.Visibility = viewState;
                _btnThree.Visibility = viewState;
                _btnFour.Visibility = viewState;
                _btnFive.Visibility = viewState;
                _btnSix.Visibility = viewState;
                _btnSeven.Visibility = viewState;
                _btnEight.Visibility = viewState;
                _btnNine.Visibility = viewState;
                TitleLabel.Visibility = viewState;
                PinEntryEmptyOne.Visibility = viewState;
                PinEntryEmptyTwo.Visibility = viewState;
                PinEntryEmptyThree.Visibility = viewState;
                PinEntryEmptyFour.Visibility = viewState;
                PinEntryFillOne.Visibility = ViewStates.Gone;
                PinEntryFillTwo.Visibility = ViewStates.Gone;
                PinEntryFillThree.Visibility = ViewStates.Gone;
                PinEntryFillFour.Visibility = ViewStates.Gone;
                CancelButton.Visibility = viewState;
                DeleteButton.Visibility = viewState;
            });
        }

        /// <summary>
        /// The success text and spinner always change together, and the change is applied on the UI
        /// thread.
        /// </summary>
        public void ToggleLoadingElements(ViewStates viewState)
        {
            Activity?.RunOnUiThread(() =>
            {
                SuccessText.Visibility = viewState;
                LoadingSpinner.Visibility = viewState;
            });
        }

        /// <summary>
        /// Dims to 0.3 alpha instead of hiding, so the delete label keeps its place and can still
        /// be tapped.
        /// </summary>
        private void IsRightButtonVisibleChanged()
        {
            Activity.RunOnUiThread(() =>
            {
                DeleteButton.Alpha = ViewModel.IsRightButtonVisible ? 1.0f : 0.3f;
            });
        }

        /// <summary>
        /// The delete label's text comes from RightButtonText.
        /// </summary>
        private void RightButtonTextChanged()
        {
            Activity.RunOnUiThread(() => DeleteButton.Text = ViewModel.RightButtonText);
        }

        /// <summary>
        /// Invisible keeps the cancel label's space in the layout when the view model hides it.
        /// </summary>
        private void IsLeftButtonVisibleChanged()
        {
            Activity.RunOnUiThread(() =>
            {
                CancelButton.Visibility = ViewModel.IsLeftButtonVisible ? ViewStates.Visible : ViewStates.Invisible;
            });
        }

        /// <summary>
        /// The cancel label's text comes from LeftButtonText.
        /// </summary>
        private void LeftButtonTextChanged()
        {
            Activity.RunOnUiThread(() => CancelButton.Text = ViewModel.LeftButtonText);
        }

        /// <summary>
        /// Each watcher here has a matching unwatch in Removesubscriptions, with the same property
        /// name and handler. A watcher added here without that pair would pile up once per resume.
        /// </summary>
        protected void DoSubscriptions()
        {
            ViewModel.WatchProperty(nameof(BrariTraPinEntryViewModel.Message), MessageChanged);
            ViewModel.WatchProperty(nameof(BrariTraPinEntryViewModel.PinEntry), PinEntryChanged);
            ViewModel.WatchProperty(nameof(BrariTraPinEntryViewModel.IsLeftButtonVisible), IsLeftButtonVisibleChanged);
            ViewModel.WatchProperty(nameof(BrariTraPinEntryViewModel.LeftButtonText), LeftButtonTextChanged);
            ViewModel.WatchProperty(nameof(BrariTraPinEntryViewModel.IsRightButtonVisible), IsRightButtonVisibleChanged);
            ViewModel.WatchProperty(nameof(BrariTraPinEntryViewModel.RightButtonText), RightButtonTextChanged);
            ViewModel.WatchProperty(nameof(BrariTraPinEntryViewModel.IsSuccessVisible), IsSuccessVisibleChanged);
            ViewModel.WatchProperty(nameof(BrariTraPinEntryViewModel.IsBusy), IsBusyChanged);
            ViewModel.WatchProperty(nameof(BrariTraPinEntryViewModel.IsForgottenPin), IsForgottenPinChanged);
            ViewModel.WatchProperty(nameof(BrariTraPinEntryViewModel.PinSuccessMessage), PinSuccessMessageChanged);
            ViewModel.WatchProperty(nameof(BrariTraPinEntryViewModel.PinMatchFailed), PinEntryFailed);
            ViewModel.WatchProperty(nameof(BrariTraPinEntryViewModel.MaxFailedAttemptsReached), MaxFailedAttemptsReachedChanged);
            // The token is kept so Removesubscriptions can end the message hub subscription.
            _brariTraLoggedInToken = MessageHub.Current.Subscribe<PinAuthenticationMessage>(PinAuthenticationMessageReceived);
        }

        /// <summary>
        /// Runs from OnPause. The `?.` on the token lets this run even if no message subscription
        /// was made.
        /// </summary>
        protected void Removesubscriptions()
        {
            ViewModel.UnwatchProperty(nameof(BrariTraPinEntryViewModel.Message), MessageChanged);
            ViewModel.UnwatchProperty(nameof(BrariTraPinEntryViewModel.PinEntry), PinEntryChanged);
            ViewModel.UnwatchProperty(nameof(BrariTraPinEntryViewModel.IsLeftButtonVisible), IsLeftButtonVisibleChanged);
            ViewModel.UnwatchProperty(nameof(BrariTraPinEntryViewModel.LeftButtonText), LeftButtonTextChanged);
            ViewModel.UnwatchProperty(nameof(BrariTraPinEntryViewModel.IsRightButtonVisible), IsRightButtonVisibleChanged);
            ViewModel.UnwatchProperty(nameof(BrariTraPinEntryViewModel.RightButtonText), RightButtonTextChanged);
            ViewModel.UnwatchProperty(nameof(BrariTraPinEntryViewModel.IsSuccessVisible), IsSuccessVisibleChanged);
            ViewModel.UnwatchProperty(nameof(BrariTraPinEntryViewModel.IsBusy), IsBusyChanged);
            ViewModel.UnwatchProperty(nameof(BrariTraPinEntryViewModel.IsForgottenPin), IsForgottenPinChanged);
            ViewModel.UnwatchProperty(nameof(BrariTraPinEntryViewModel.PinSuccessMessage), PinSuccessMessageChanged);
            ViewModel.UnwatchProperty(nameof(BrariTraPinEntryViewModel.PinMatchFailed), PinEntryFailed);
            ViewModel.UnwatchProperty(nameof(BrariTraPinEntryViewModel.MaxFailedAttemptsReached), MaxFailedAttemptsReachedChanged);
            _brariTraLoggedInToken?.Dispose();
        }

        /// <summary>
        /// An updated PIN makes a StartBaseActivity host go back. Otherwise, only when the session
        /// is connected and contingency mode is off, a hidden web fragment is added with the
        /// message's keychain credentials and auto-login on. In any other case nothing happens.
        /// </summary>
        protected virtual void PinAuthenticationMessageReceived(PinAuthenticationMessage message)
        {
            Activity.RunOnUiThread(() =>
            {
                if (!message.PinUpdated)
                {
                    if (ClientSession.Current.IsConnected && !ContingencyEnabled)
                    {
                        _webFragment = new BrariTraWebFragment { InitRequired = true, initialised = false };
                        _webFragment.ViewModel.keychainPassword = message.KeyChainPassword;
                        _webFragment.ViewModel.keychainUsername = message.KeyChainUsername;
                        _webFragment.ShouldAutoLogin = true;

                        var transaction = ChildFragmentManager.BeginTransaction();
                        transaction.Add(Resource.Id.background_loading_container, _webFragment, "");
                        // CommitNowAllowingStateLoss adds the fragment at once and does not throw
                        // if the activity state was already saved. The LogInComplete watch is
                        // added right after that.
                        transaction.CommitNowAllowingStateLoss();
                        _webFragment.ViewModel.WatchProperty(nameof(BrariTraWebViewViewModel.LogInComplete), DismissWebFragment);
                    }
                    return;
                }

                (Activity as StartBaseActivity)?.OnBackPressed();
            });
        }

        /// <summary>
        /// Removes its own watch before doing anything else, so each login runs it once. It then
        /// starts the account details request on the UI thread without waiting for the result.
        /// </summary>
        private void DismissWebFragment()
        {
            _webFragment?.ViewModel?.UnwatchProperty(nameof(BrariTraWebViewViewModel.LogInComplete), DismissWebFragment);

            Activity?.RunOnUiThread(() =>
            {
                ClientSession.Current?.GetBrariTraDetails().ConfigureAwait(false);
            });
        }

        /// <summary>
        /// Any change notification for IsForgottenPin opens this dialog; the flag's value is not
        /// read. All text comes from the view model. The negative button only closes the dialog,
        /// and the positive one signs the user out.
        /// </summary>
        private void IsForgottenPinChanged()
        {
            var alert = new AlertDialog.Builder(Activity);

            alert.SetNegativeButton(ViewModel.ForgottenPinAlertNoAction, (sender, e) =>
            {
                //Do nothing
            });

            alert.SetPositiveButton(ViewModel.ForgottenPinAlertYesAction, async (sender, e) =>
            {
                // Set before the sign-out starts, so IsSuccessVisibleChanged will not navigate to
                // the card screen during sign-out.
                _isSigningOut = true;
                await ViewModel.SignOutUser(false);
            });

            alert.SetTitle(ViewModel.ForgottenPinAlertTitle);
            alert.SetMessage(ViewModel.ForgottenPinAlertMessage);
            alert.Show();
        }

        /// <summary>
        /// In contingency mode the back action goes to a SplashActivity or StartPhoneActivity host.
        /// Otherwise the SignIn and Update styles pop the activity's back stack right away, and
        /// only CreateNew uses the base behaviour.
        /// </summary>
        protected override void LeftToolBarIcon_Click()
        {
            if (ContingencyEnabled)
            {
                if (Activity is SplashActivity)
                    (Activity as SplashActivity).OnBackPressed();

                if (Activity is StartPhoneActivity)
                    (Activity as StartPhoneActivity).OnBackPressed();
            }
            else
            {
                if (ViewModel.PresentationStyle != PinEntryPresentationStyle.CreateNew)
                {
                    Activity.SupportFragmentManager.PopBackStackImmediate();
                }
                else
                {
                    base.LeftToolBarIcon_Click();
                }
            }
        }

        /// <summary>
        /// Updates the title and the success text together, so both match the view model when the
        /// success state is shown.
        /// </summary>
        private void PinSuccessMessageChanged()
        {
            Activity.RunOnUiThread(() =>
            {
                SetTitleText(ViewModel.Title);
                SuccessText.Text = ViewModel.PinSuccessMessage;
            });
        }

        /// <summary>
        /// Skipped when the fragment has no activity. The dialog cannot be cancelled and has only
        /// one button, so the user must sign out to go on.
        /// </summary>
        private void MaxFailedAttemptsReachedChanged()
        {
            if (Activity != null)
            {
                var alert = new AlertDialog.Builder(Activity);

                alert.SetTitle(ViewModel.PinExpiredAlertTitle);
                alert.SetMessage(ViewModel.PinExpiredAlertMessage);
                alert.SetPositiveButton(ViewModel.PinContinueAlertActionTitle, async (sender, e) =>
                {
                    _isSigningOut = true;
                    await ViewModel.SignOutUser(false);
                });

                alert.SetCancelable(false);

                alert.Show();
            }
        }
    }
}
