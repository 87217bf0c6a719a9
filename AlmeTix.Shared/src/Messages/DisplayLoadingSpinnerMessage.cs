/*
 * Hub message carrying the requested visibility of the loading spinner; the flag is set at
 * construction and can be changed later.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class DisplayLoadingSpinnerMessage : ITinyMessage
    {
        public object Sender { get; }
        public bool DisplayState { get; set; }

        public DisplayLoadingSpinnerMessage(bool display)
        {
            DisplayState = display;
        }
    }

}
