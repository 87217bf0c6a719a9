/*
 * Carries whether the message came from a deep link, which is false when the constructor gets no
 * argument. Sender stays null.
 */
using TinyMessenger;

namespace TelmeZo.Messages
{
    public class SettingsMessage : ITinyMessage
    {
        public object Sender { get; private set; }

        public bool IsFromDeepLink { get; private set; }

        public SettingsMessage(bool isFromDeepLink = false)
        {
            IsFromDeepLink = isFromDeepLink;
        }
    }
}
