/*
 * Turns the credentials of the stored result message into follow-up messages on the messenger hub.
 * ConfirmationAction starts PIN creation with the message's Username and Password, or falls back
 * to credentials in the keychain service, and signs out if the keychain has none. ShopAction and
 * ReturnHomeAction write the message's credentials into the keychain in place of any already
 * stored, or publish an invalid-credentials sign-out when the message lacks them. ReturnHomeAction
 * then always signs out.
 */
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Enumerations.Braritra;
using TelmeZo.Messages.Braritra;
using AlmeTix.Shared;
using AlmeTix.Shared.Infrastructure;

namespace TelmeZo.ViewModels.Braritra
{
    public class ExperianViewModel : AppViewModelBase
    {
        public ExperianResultMessage ExperianRes { get; set; }
        /// <summary>
        /// Both services come from Ioc.Default when the object is constructed, so they must be
        /// registered before this view model is created, because GetRequiredService throws
        /// otherwise.
        /// </summary>
        private readonly IKeychainService _keychainService = Ioc.Default.GetRequiredService<IKeychainService>();
        private readonly TinyMessenger.ITinyMessengerHub _messengerHub = Ioc.Default.GetRequiredService<TinyMessenger.ITinyMessengerHub>();

        public ExperianViewModel()
        {
        }

        public void ConfirmationAction()
        {
            // Both fields must be non-empty; a null result message fails this test through ?. and
            // falls through to the keychain path.
            if (!string.IsNullOrEmpty(ExperianRes?.Username) && !string.IsNullOrEmpty(ExperianRes?.Password))
                _messengerHub.PublishAsync(new PinEntryMessage { Username = ExperianRes.Username, Password = ExperianRes.Password, PresentationStyle = PinEntryPresentationStyle.CreateNew, Animate = false });
            else
                PopulateAccountDetailsFromKeychain();
        }

        /// <summary>
        /// Null credentials publish a sign-out flagged as both a PIN reset and invalid credentials.
        /// A pair with an empty part publishes nothing at all.
        /// </summary>
        private void PopulateAccountDetailsFromKeychain()
        {
            var credentials = _keychainService.GetUsernamePasswordFromKeychain();

            if (credentials != null)
            {
                string encodedUsername = credentials.Item1;
                string encodedPassword = credentials.Item2;

                if (!string.IsNullOrEmpty(encodedUsername) && !string.IsNullOrEmpty(encodedPassword))
                    _messengerHub.PublishAsync(new PinEntryMessage { Username = encodedUsername, Password = encodedPassword, PresentationStyle = PinEntryPresentationStyle.CreateNew, Animate = false });
            }
            else
            {
                _messengerHub.PublishAsync(new SignoutMessage { FromPinReset = true, FromInvalidCredentials = true });
            }
        }

        public void ShopAction()
        {
            UpdatePendingCredentials();
        }

        public void ReturnHomeAction()
        {
            UpdatePendingCredentials();
            // The credential update runs first, then a sign-out with default flags is published in
            // every case.
            _messengerHub.PublishAsync(new SignoutMessage());
        }

        /// <summary>
        /// Existing keychain credentials are cleared only when the message supplies a full pair to
        /// replace them. Without that pair nothing is saved and an invalid-credentials sign-out is
        /// published. This two-argument save stores no PIN.
        /// </summary>
        public void UpdatePendingCredentials()
        {
            if (_keychainService.GetUsernamePasswordFromKeychain() != null)
            {
                if (!string.IsNullOrEmpty(ExperianRes?.Username) && !string.IsNullOrEmpty(ExperianRes?.Password))
                    _keychainService.ClearKeychain(false);
            }

            if (!string.IsNullOrEmpty(ExperianRes?.Username) && !string.IsNullOrEmpty(ExperianRes?.Password))
            {
                _keychainService.SaveToKeychain(ExperianRes.Username, ExperianRes.Password);
                return;
            }

            _messengerHub.PublishAsync(new SignoutMessage { FromPinReset = false, FromInvalidCredentials = true });
        }


    }
}
