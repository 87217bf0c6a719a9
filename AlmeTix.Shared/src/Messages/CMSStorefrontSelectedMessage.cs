/*
 * Hub message naming a CMS page by PageId, with flags for how the navigation to it is handled and
 * a link title; the sender fills every field through its setter.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class CMSStorefrontSelectedMessage: ITinyMessage
    {
        public object Sender { get; }
        public string PageId { get; set; }
        public bool IsHelpPage { get; set; }
        public bool IsDirectNavigationLink { get; set; }
        public bool ReplaceInNavigationStack { get; set; }
        public bool ExcludeFromBackStack { get; set; }
        public string DirectNavigationLinkTitle { get; set; }
    }
}
