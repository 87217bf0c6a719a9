/*
 * Builds a storefront view model from a module; the price argument defaults to "0".
 */
using AlmeTix.Shared.CmsContent.Module;

namespace AlmeTix.Shared.CmsStorefront
{
    public interface ICmsStorefrontViewModelFactory
    {
        ICmsStorefrontViewModel CreateViewModel(ICmsModule module, string price = "0");
    }
}
