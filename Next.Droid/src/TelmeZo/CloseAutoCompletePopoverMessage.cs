/*
 * Empty TinyMessenger message: publishing it asks subscribers to close the auto-complete popover,
 * and it carries no data.
 */
using TinyMessenger;

namespace TelmeZo
{
    public class CloseAutoCompletePopoverMessage : ITinyMessage
    {
        public object Sender { get; private set; }

        public CloseAutoCompletePopoverMessage()
        {

        }
    }
}
