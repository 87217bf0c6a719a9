/*
 * Hub message asking for back navigation; Animated defaults to true and can be changed after
 * construction.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class NavigateBackMessage : ITinyMessage
    {
        public object Sender { get; private set; }
        public bool Animated { get; set; }

        public NavigateBackMessage(bool animated = true)
        {
            Animated = animated;
        }
    }
}
