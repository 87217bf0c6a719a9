/*
 * Asks the homepage to refresh with the given list of CMS modules. The list reference is stored as
 * passed, not copied.
 */
using System.Collections.Generic;
using TinyMessenger;
using AlmeTix.Shared.CmsContent.Module;

namespace AlmeTix.Shared.Messages.Homepage;

public class RefreshHomepageMessage : ITinyMessage
{
    public RefreshHomepageMessage(IReadOnlyList<ICmsModule> modules)
    {
        Modules = modules;
    }

    public object Sender { get; }
    
    public IReadOnlyList<ICmsModule> Modules { get; set; }
}
