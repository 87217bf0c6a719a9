/*
 * Carries four public boolean fields that stay false unless the sender sets them, plus keychain
 * username and password properties. Only the two-argument constructor fills those two properties;
 * the empty constructor leaves them null. Sender is never assigned.
 */
using TinyMessenger;

namespace TelmeZo.Messages.Braritra
{    
    /// <summary>
    /// Pin authentication request message.
    /// </summary>
    public class PinAuthenticationMessage : ITinyMessage
    {        
        public object Sender { get; private set; }

        public bool PreAuthorised;

        public bool HasComeFromLogin;

        public bool PinUpdated;

        public bool ForgottenPin;

        public string KeyChainUsername { get; set; }

        public string KeyChainPassword { get; set; }

        public PinAuthenticationMessage()
        {
        }

        public PinAuthenticationMessage(string username, string password)
        {
            KeyChainUsername = username;
            KeyChainPassword = password;
        }
    }
}
