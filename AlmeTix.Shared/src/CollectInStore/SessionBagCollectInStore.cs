/*
 * Groups a session ID, visitor ID and session bag together.
 */
using AlmeTix.Shared.Services.Order;

namespace AlmeTix.Shared.CollectInStore
{
    public class SessionBagCollectInStore
    {
        public string SessionID { get; set; }
        public string VisitorID { get; set; }
        public SessionBag Bag { get; set; }
    }
}
