/*
 * Drives a four-character PIN pad in one of three modes chosen by PresentationStyle. Sign-in
 * checks the PIN against credentials in the keychain service. Create asks for the PIN twice and
 * saves it with Username and Password. Update first verifies the existing PIN, then takes the new
 * one twice. SetPinEntry receives every change to the entry and, on the fourth character,
 * dispatches to the mode's handler, which either publishes a PinAuthenticationMessage and sets
 * IsBusy or clears the pad and flags a mismatch. _previousPinEntry and _updatePinConfirmed carry
 * state between rounds, and PresentationStyle must be set before InitAsync, which picks the screen
 * text from it.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Enumerations.Braritra;
using TelmeZo.Infrastructure;
using TelmeZo.Messages.Braritra;
using TelmeZo.Services.Interfaces;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Messages.Analytics;
using AlmeTix.Shared.Models.BrariTra;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.ViewModels.Braritra
{
    public class BrariTraPinEntryViewModel : AppViewModelBase
    {
        /// <summary>
        /// SetPinEntry drops any longer input and runs the mode handler when the entry reaches
        /// exactly this length.
        /// </summary>
        private const int PinMaxLength = 4;
        /// <summary>
        /// Compared for equality after each failed sign-in; reaching it sets
        /// MaxFailedAttemptsReached.
        /// </summary>
        private const int MaxFailedAttemptsAllowed = 5;
        /// <summary>
        /// Only failed sign-ins increment this; mismatches in create or update mode leave it alone,
        /// and only the constructor sets it to zero.
        /// </summary>
        int FailedAttemptsCount;
		
		public const string CreateMessage = "Create a PIN for fast & secure\naccess to your braritra card";
		public const string CreateConfirmMessage = "Confirm your PIN to\ncomplete setup";
		private const string SignInMessage = "Please enter your PIN\nto sign in";
		public const string UpdateMessage = "Enter your existing PIN used\nto access braritra";
		public const string UpdateNewMessage = "Enter your new PIN for\nfuture access to braritra";
		public const string UpdateNewConfirmMessage = "Confirm your new PIN\nto complete change";
		public const string PinMatchFailMessage = "PIN does not match,\nplease try again";
		private const string ForgottenPinLabel = "Forgotten PIN?";
		public const string CancelLabel = "Cancel";
		private const string DeleteLabel = "Delete";

		public const string CreateTitle = "PIN Setup";
		private const string SignInTitle = "Sign In";
		public const string UpdateTitle = "Change PIN";

		public const string SigningInMessage = "We're signing you in...";
		public const string SuccessMessage = "Your PIN has been successfully created";
		public const string PinSuccessfullyChanged = "Your PIN has been successfully changed";
		public const string TitleSignOut = "Sign out";
		public const string MessageSignOut = "Signing out...";

		/// <summary>
		/// Filled by the cache subscription in InitAsync, which is not awaited, so it may still be
		/// null right after InitAsync returns.
		/// </summary>
		public BrariTraAccountDetailsResponse cachedRes;

		public string PinEntry { get; private set; } = string.Empty;

        /// <summary>
        /// Governs the Delete button, whose action removes the last character through
        /// RightButtonAction.
        /// </summary>
        public bool IsRightButtonVisible => PinEntry.Length > 0;

        /// <summary>
        /// Set to true on every mismatch and announced to the view; this class never sets it back
        /// to false.
        /// </summary>
        public bool PinMatchFailed { get; set; }

        /// <summary>
        /// Never assigned in this class; ForgottenPin only raises a change notification for it so
        /// the view can react.
        /// </summary>
        public bool IsForgottenPin { get; set; }

        public bool MaxFailedAttemptsReached { get; set; }

        /// <summary>
        /// Clearing the pad calls this with an empty string, which is below PinMaxLength and so
        /// never triggers a handler; that lets handlers clear the pad without recursing into
        /// themselves.
        /// </summary>
        public async Task SetPinEntry(string pin)
        {
            if (pin.Length > PinMaxLength)
                return;

            PinEntry = pin;
            Raise(nameof(PinEntry));
            Raise(nameof(IsRightButtonVisible));

            if (PinEntry.Length == PinMaxLength)
            {
                // The mode handler runs 250 ms after the fourth character has been stored and
                // announced.
                await Task.Delay(250);

                switch (PresentationStyle)
                {
                    case PinEntryPresentationStyle.SignIn:
                        await SignIn();
                        break;

                    case PinEntryPresentationStyle.CreateNew:
                        await CreateNew();
                        break;

                    case PinEntryPresentationStyle.Update:
                        await Update();
                        break;
                }
            }
        }

        private readonly IKeychainService _keychainService;
        private readonly IHapticFeedbackService _hapticFeedbackService;
        private readonly IClientSession _clientSession;
        private readonly ITinyMessengerHub _messageHub;

        /// <summary>
        /// Holds the first entry of a create or new-PIN round. When it is null or empty, the next
        /// full entry becomes the first entry; otherwise the next full entry is the confirmation
        /// compared against it.
        /// </summary>
        private string _previousPinEntry;
        /// <summary>
        /// Set once the existing PIN passes verification in update mode and never reset, including
        /// by Restart, so later rounds go straight to the new-PIN steps.
        /// </summary>
        private bool _updatePinConfirmed;

        private string _pinSuccessMessage = string.Empty;

        private string _message = string.Empty;
        /// <summary>
        /// A plain field rather than a notifying property, so assigning it raises no change
        /// notification.
        /// </summary>
        public string Title = string.Empty;
        private string _leftButtonText = string.Empty;
        private bool _isLeftButtonVisible;
        private bool _isSuccessVisible;

        /// <summary>
        /// PIN Expired error messages
        /// </summary>
		public string PinExpiredAlertTitle = "PIN Expired", 
            PinExpiredAlertMessage = "You have entered your PIN incorrectly too many times. Please log in again and create a new PIN",
            PinContinueAlertActionTitle = "Continue";

        /// <summary>
        /// Forgotten PIN alert messages
        /// </summary>
        public string ForgottenPinAlertTitle = "Forgotten PIN",
            ForgottenPinAlertMessage = "In order to reset your PIN, you’ll need to first login in with your email address and password. Do you wish to continue?",
            ForgottenPinAlertYesAction = "Yes",
            ForgottenPinAlertNoAction = "No";

        /// <summary>
        /// Limit button/label to show on the PIN screen
        /// </summary>
        public string RightButtonText = DeleteLabel;

        public BrariTraPinEntryViewModel(IClientSession clientSession, ITinyMessengerHub messageHub, IKeychainService keychainService, IHapticFeedbackService hapticFeedbackService)
        {
            _clientSession = clientSession;
            _messageHub = messageHub;
            _keychainService = keychainService;
            _hapticFeedbackService = hapticFeedbackService;
            FailedAttemptsCount = 0;
        }

        public override async Task InitAsync()
        {
            // Listing the keys first means GetObject is requested only when a "CardDetails" entry
            // exists.
            var existingAccountTokens = await BlobCache.UserAccount.GetAllKeys();
            if (existingAccountTokens.Contains("CardDetails"))
            {
                BlobCache.UserAccount.GetObject<BrariTraAccountDetailsResponse>("CardDetails").Subscribe(res =>
                {
                    cachedRes = res;
                });
            }

            // Sign-in and update configure the screen here; create relies on Restart, which sets
            // the create title and message and hides the left button.
            switch (PresentationStyle)
            {
                case PinEntryPresentationStyle.SignIn:
                    _messageHub.PublishMessage(new AnalyticsMessage("BrariTra Sign In", "BrariTra Sign In"));
                    Title = SignInTitle;
                    Message = SignInMessage;
                    LeftButtonText = ForgottenPinLabel;
                    // In sign-in mode the Forgotten PIN button appears only while the session
                    // reports a connection.
                    IsLeftButtonVisible = _clientSession.IsConnected;
                    break;
                case PinEntryPresentationStyle.CreateNew:
                    _messageHub.PublishMessage(new AnalyticsMessage("BrariTra Create", "BrariTra Create"));
                    await Restart();
                    break;
                case PinEntryPresentationStyle.Update:
                    _messageHub.PublishMessage(new AnalyticsMessage("BrariTra Update", "BrariTra Update"));
                    Title = UpdateTitle;
                    Message = UpdateMessage;
                    LeftButtonText = ForgottenPinLabel;
                    IsLeftButtonVisible = true;
                    break;
            }
        }

        public string Username { get; set; }

        public string Password { get; set; }

        public PinEntryPresentationStyle PresentationStyle { get; set; }

        public string PinSuccessMessage
        {
            get { return _pinSuccessMessage; }
            set { RaiseAndUpdate(ref _pinSuccessMessage, value); }
        }

        public string Message
        {
            get { return _message; }
            set { RaiseAndUpdate(ref _message, value); }
        }

        public string LeftButtonText
        {
            get { return _leftButtonText; }
            set { RaiseAndUpdate(ref _leftButtonText, value); }
        }

        public bool IsLeftButtonVisible
        {
            get { return _isLeftButtonVisible; }
            set { RaiseAndUpdate(ref _isLeftButtonVisible, value); }
        }

        public bool IsSuccessVisible
        {
            get { return _isSuccessVisible; }
            set { RaiseAndUpdate(ref _isSuccessVisible, value); }
        }

        /// <summary>
        /// Dispatches on the label currently shown, so the same button means Forgotten PIN or
        /// Cancel depending on which step last set LeftButtonText.
        /// </summary>
        public async Task LeftButtonAction()
        {
            switch (LeftButtonText)
            {
                case ForgottenPinLabel:
                    ForgottenPin();
                    break;

                case CancelLabel:
                    await Restart();
                    break;
            }
        }

        public async Task RightButtonAction() =>
            await SetPinEntry(PinEntry.Remove(PinEntry.Length - 1));

        /// <summary>
        /// Unlike SignIn, the lookup takes no PIN and the published PinAuthenticationMessage
        /// carries no credentials. A failed lookup shows the same mismatch state as a wrong PIN but
        /// does not add to FailedAttemptsCount.
        /// </summary>
        public async Task SignInWithBiometrics()
        {
            var credentials = _keychainService.GetUsernamePasswordFromKeychain();

            if (credentials != null)
            {
                Title = string.Empty;
                PinSuccessMessage = SigningInMessage;
                IsSuccessVisible = true;
                SetPinEnabled();
                SetUserIsSignedIn();
                MessageHub.Current.PublishAsync(new PinAuthenticationMessage());
                IsBusy = true;
            }
            else
            {
                _hapticFeedbackService.Pulse();
                Message = PinMatchFailMessage;
                PinMatchFailed = true;
                Raise(nameof(PinMatchFailed));
                await SetPinEntry(string.Empty);
            }
        }

        private void SetUserIsSignedIn() => _keychainService.BrariTraUserSignedIn = true;

        /// <summary>
        /// Marks PIN use as enabled in both the session and the keychain service; successful
        /// sign-in, biometric sign-in and create call this, but update does not.
        /// </summary>
        private void SetPinEnabled()
        {
            _clientSession.PinAuthenticated = true;
            _clientSession.IsPinEnabled = true;
            _keychainService.PinEnabled = true;
        }

        /// <summary>
        /// A non-null credential pair returned for the entered PIN means it matched, and that pair
        /// is copied into Username and Password before publishing. Each miss clears the pad and
        /// increments the counter; for example, the fifth wrong PIN makes the count 5 and sets
        /// MaxFailedAttemptsReached.
        /// </summary>
        private async Task SignIn()
        {
            var credentials = _keychainService.GetUsernamePasswordFromKeychain(PinEntry);

            if (credentials != null)
            {
                Username = credentials.Item1;
                Password = credentials.Item2;
                Title = string.Empty;
                PinSuccessMessage = SigningInMessage;
                IsSuccessVisible = true;
                SetPinEnabled();
                SetUserIsSignedIn();
                MessageHub.Current.PublishAsync(new PinAuthenticationMessage(credentials.Item1, credentials.Item2));
                IsBusy = true;
            }
            else
            {
                _hapticFeedbackService.Pulse();
                Message = PinMatchFailMessage;
                PinMatchFailed = true;
                Raise(nameof(PinMatchFailed));
                await SetPinEntry(string.Empty);
                FailedAttemptsCount++;
                CheckForMaxPinFailAttempts();
            }
        }

        private void CheckForMaxPinFailAttempts()
        {
            // Fires on exactly the fifth failure; later failures leave the flag true without
            // raising a new notification.
            if (FailedAttemptsCount == MaxFailedAttemptsAllowed)
            {
                MaxFailedAttemptsReached = true;
                Raise(nameof(MaxFailedAttemptsReached));
            }
                
        }

        /// <summary>
        /// The first full entry is kept in _previousPinEntry and the pad clears for confirmation. A
        /// matching second entry is saved with Username and Password. A mismatch clears only the
        /// pad and keeps the first entry, so 1234 followed by 1243 shows the mismatch message and
        /// waits for 1234 again, while Cancel calls Restart to start from scratch.
        /// </summary>
        private async Task CreateNew()
        {
            if (string.IsNullOrEmpty(_previousPinEntry))
            {
                _previousPinEntry = PinEntry;
                await SetPinEntry(string.Empty);
                Title = CreateTitle;
                Message = CreateConfirmMessage;
                LeftButtonText = CancelLabel;
                IsLeftButtonVisible = true;
            }
            else if (_previousPinEntry == PinEntry)
            {
                // Save PIN to Secure Storage
                if (_keychainService.SaveToKeychain(PinEntry, Username, Password))
                {
                    // The signed-in flag is set, and PIN use enabled, only after SaveToKeychain
                    // reports success.
                    SetUserIsSignedIn();
                    PinSuccessMessage = SuccessMessage;
                    IsSuccessVisible = true;
                    SetPinEnabled();
                    // The success message stays visible for two seconds before authentication is
                    // published.
                    await Task.Delay(2000);
                    MessageHub.Current.PublishAsync(new PinAuthenticationMessage(Username, Password)
                                                        {
                                                            PreAuthorised = true,
                                                            HasComeFromLogin = true
                                                        });
                    IsBusy = true;
                }
                else
                {
                    _hapticFeedbackService.Pulse();
                    Alert.Show("Secure Storage Error", "We were unable to set up your PIN. Please try again.");
                    // Restart empties _previousPinEntry, so after a failed save both entries have
                    // to be typed again.
                    await Restart();
                }
            }
            else
            {
                _hapticFeedbackService.Pulse();
                Message = PinMatchFailMessage;
                PinMatchFailed = true;
                Raise(nameof(PinMatchFailed));
                await SetPinEntry(string.Empty);
            }
        }

        /// <summary>
        /// Runs in three stages: verify the existing PIN, take the new PIN, then confirm it.
        /// Verification uses the same keychain lookup as sign-in, but its failures do not count
        /// towards MaxFailedAttemptsAllowed.
        /// </summary>
        private async Task Update()
        {
            if (!_updatePinConfirmed)
            {
                if (_keychainService.GetUsernamePasswordFromKeychain(PinEntry) != null)
                {
                    _updatePinConfirmed = true;
                    // Restart sets the new-PIN message and the Cancel label, but the left button
                    // stays hidden until the first new entry has been taken.
                    await Restart();
                }
                else
                {
                    _hapticFeedbackService.Pulse();
                    Message = PinMatchFailMessage;
                    PinMatchFailed = true;
                    Raise(nameof(PinMatchFailed));
                    await SetPinEntry(string.Empty);
                }
            }
            else if (string.IsNullOrEmpty(_previousPinEntry))
            {
                _previousPinEntry = PinEntry;
                await SetPinEntry(string.Empty);
                Title = CreateTitle;
                Message = UpdateNewConfirmMessage;
                LeftButtonText = CancelLabel;
                IsLeftButtonVisible = true;
            }
            else if (_previousPinEntry == PinEntry)
            {
                // Save new PIN to Secure Storage
                if (_keychainService.ResetPin(PinEntry))
                {
                    PinSuccessMessage = PinSuccessfullyChanged;
                    IsSuccessVisible = true;
                    await Task.Delay(1500);
                    // Unlike create, this message carries no credentials, only PinUpdated.
                    MessageHub.Current.PublishAsync(new PinAuthenticationMessage
                                                        {
                                                            PinUpdated = true
                                                        });
                    IsBusy = true;
                }                    
                else
                {
                    _hapticFeedbackService.Pulse();
                    Alert.Show("Secure Storage Error", "We were unable to change your PIN. Please try again.");
                    // Because _updatePinConfirmed stays true, the retry resumes at the new-PIN
                    // stage and does not ask for the old PIN again.
                    await Restart();
                }
            }
            else
            {
                _hapticFeedbackService.Pulse();
                Message = PinMatchFailMessage;
                PinMatchFailed = true;
                Raise(nameof(PinMatchFailed));
                await SetPinEntry(string.Empty);
            }
        }

        private void ForgottenPin() => Raise(nameof(IsForgottenPin));

        /// <summary>
        /// Clears the first entry and the pad and hides the left button. Sign-in mode has no case
        /// below, so its title and message are left unchanged.
        /// </summary>
        private async Task Restart()
        {
            _previousPinEntry = string.Empty;
            await SetPinEntry(string.Empty);
            IsLeftButtonVisible = false;

            switch (PresentationStyle)
            {
                case PinEntryPresentationStyle.CreateNew:
                    Title = CreateTitle;
                    Message = CreateMessage;
                    break;

                case PinEntryPresentationStyle.Update:
                    Title = UpdateTitle;
                    Message = UpdateNewMessage;
                    LeftButtonText = CancelLabel;
                    break;
            }
        }     

        /// <summary>
        /// Shows the signing-out state for one second, then publishes a SignoutMessage with
        /// isForgottenPin passed on as FromPinReset.
        /// </summary>
        public async Task SignOutUser(bool isForgottenPin = false)
        {
            Title = TitleSignOut;
            PinSuccessMessage = MessageSignOut;
            IsSuccessVisible = true;
            IsBusy = true;
            await Task.Delay(1000);
            var message = new SignoutMessage
            {
                FromPinReset = isForgottenPin
            };
            MessageHub.Current.PublishAsync(message);
        }
    }
}
