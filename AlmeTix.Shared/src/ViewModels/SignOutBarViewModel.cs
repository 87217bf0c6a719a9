/*
 * Backs a bar that shows an account label and a sign-out action, reading its state live from the
 * client session. The constructor subscribes to the session's PropertyChanged, so a change of
 * IsLoggedIn re-raises notifications for AccountLabelText and CanSignOut. Signing out goes through
 * the keychain service, then refreshes CanSignOut, then broadcasts a content churn message on the
 * message hub.
 */
using System.Threading.Tasks;
using TinyMessenger;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.ViewModels.Interfaces;

namespace AlmeTix.Shared.ViewModels
{
    public class SignOutBarViewModel : BaseViewModel, ISignOutBarViewModel
    {
        protected readonly ITinyMessengerHub messageHub;
        protected readonly IKeychainService keychainProvider;
        protected readonly IClientSession clientSession;
        protected readonly ITranslationProvider translationProvider;
        protected readonly IAnalyticsService analyticsProvider;

        public SignOutBarViewModel(
            ITinyMessengerHub messageHub,
            IKeychainService keychainProvider,
            IClientSession clientSession,
            ITranslationProvider translationProvider,
            IAnalyticsService analyticsProvider)
        {
            this.messageHub = messageHub;
            this.keychainProvider = keychainProvider;
            this.clientSession = clientSession;
            this.translationProvider = translationProvider;
            this.analyticsProvider = analyticsProvider;

            this.clientSession.PropertyChanged += ClientSession_PropertyChanged;
        }

        void ClientSession_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only IsLoggedIn is watched, so a change to the cookie first name alone does not
            // refresh the label.
            if (e.PropertyName == nameof(this.clientSession.IsLoggedIn))
            {
                OnPropertyChanged(() => AccountLabelText);
                OnPropertyChanged(() => CanSignOut);
            }
        }

        public bool SignOutFeatureEnabled
        {
            get
            {
                return this.clientSession.FeatureEnabled("HardSignOut");
            }
        }

        public bool CanSignOut
        {
            get
            {
                // Requires the "HardSignOut" feature plus either a logged-in session or a
                // non-blank cookie first name. A user who is not logged in but has a stored first
                // name can therefore still sign out.
                return this.SignOutFeatureEnabled && (this.clientSession.IsLoggedIn || !string.IsNullOrWhiteSpace(this.clientSession.AppCookies?.FirstName));
            }
        }

        public void ShowMyAccount()
        {
            // The open message is published first, then two analytics events record the tap.
            this.messageHub.PublishAsync(new MyAccountMessage(MyAccountMessageInstruction.Open));
            analyticsProvider.SendEventToFirebase("Home Screen", "Select", "home-screen-my-account-footer-cta-selected");
            analyticsProvider.SendEventToFirebase("HomepageEvent", "footer_links", "My Account");
        }

        public async Task SignOutAsync()
        {
            // Sign-out is awaited before anything else, so CanSignOut is re-read only after the
            // keychain call finishes and the churn message goes out after it.
            await this.keychainProvider.HardSignOut(false);

            OnPropertyChanged(() => CanSignOut);

            // PublishAsync is not awaited, and the view model passes itself as the message sender.
            this.messageHub.PublishAsync(new ContentChurnDetectedMessage(this));
        }

        public string AccountLabelText
        {
            get
            {
                // With a first name, the label is that name followed by "'s " and the translated
                // "Account". Otherwise it is the translated "My Account".
                return !string.IsNullOrEmpty(this.clientSession?.AppCookies?.FirstName) ?
                    this.clientSession.AppCookies.FirstName + "'s " + this.translationProvider.Translate("Account") :
                    this.translationProvider.Translate("My Account");
            }
        }
    }
}
