using TinyMessenger;

namespace TelmeZo.Messages
{
    /// <summary>
    /// Tells the receiver whether the drawer should be locked.
    /// </summary>
    public class DrawerLayoutState : ITinyMessage
    {
        /// <summary>
        /// The sender of the message, or null if not supported by the message implementation.
        /// </summary>
        /// <value>The sender.</value>
        public object Sender { get; private set; }

        public bool isDrawerLock { get; set; }

        public DrawerLayoutState(bool isLock)
        {
            this.isDrawerLock = isLock;
        }
    }
}
