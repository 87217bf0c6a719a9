/*
 * Declares one callback that receives a tapped CMS item together with the module that contains it.
 */
using AlmeTix.Shared.CmsContent.Module;

namespace AlmeTix.Shared.CmsStorefront
{
    public interface ICmsStorefrontActionService
    {
        void ItemTapped(ICmsModule module, CmsModuleItem item);
    }
}
