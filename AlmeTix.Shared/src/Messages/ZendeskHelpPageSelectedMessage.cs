/*
 * Asks to show a Zendesk help page at Url, which defaults to an empty string. FullScreen is false
 * unless set afterwards.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages;

public class ZendeskHelpPageSelectedMessage : ITinyMessage
{
    public ZendeskHelpPageSelectedMessage(string url = "")
    {
        Url = url;
    }

    public string Url { get; set; }
    public bool FullScreen { get; set; }
    public object Sender { get; }
}
