/*
 * Carries a URL fixed at construction. Sender is never assigned and stays null.
 */
using TinyMessenger;

namespace TelmeZo.Messages
{
    public class HelpPopoverItemSelectedMessage : ITinyMessage
    {
        public object Sender { get; private set; }

        public string Url { get; private set; }

        public HelpPopoverItemSelectedMessage(string url)
        {
            Url = url;
        }
    }
}
