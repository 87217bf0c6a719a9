/*
 * Hub message carrying whether the drawer layout is locked; the flag is set at construction and
 * can be changed afterwards.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class DrawerLayoutStateMessage : ITinyMessage
    {
        public object Sender { get; }

        public bool IsDrawerLock { get; set; }

        public DrawerLayoutStateMessage(bool isLock)
        {
            IsDrawerLock = isLock;
        }
    }
}
