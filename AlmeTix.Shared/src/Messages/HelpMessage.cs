/*
 * Hub message naming a help topic by ID, fixed at construction, with two settable flags that both
 * default to false.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class HelpMessage : ITinyMessage
    {
        public object Sender { get; }
        public string SelectedHelpId { get; }
        public bool OriginatedFromWebView { get; set; }
        public bool Fullscreen { get; set; }

        public HelpMessage(string selectedHelpTopicId)
        {
            SelectedHelpId = selectedHelpTopicId;
        }
    }
}
