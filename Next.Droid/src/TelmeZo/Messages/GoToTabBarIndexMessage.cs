using TinyMessenger;

namespace TelmeZo.Messages
{
    public class GoToTabBarIndexMessage : ITinyMessage
    {        
        /// <summary>
        /// The sender of the message, or null if not supported by the message implementation.
        /// </summary>
        public object Sender { get; private set; }

        /// <summary>
        /// The index is passed through with no range check.
        /// </summary>
        public int Index { get; set; }

        public GoToTabBarIndexMessage(int index)
        {
            Index = index;
        }
    }
}
