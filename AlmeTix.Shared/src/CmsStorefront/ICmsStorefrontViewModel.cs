namespace AlmeTix.Shared.CmsStorefront
{
    /// <summary>
    /// Marks the view model of one storefront module, as the storefront's module list holds them.
    /// </summary>
    public interface ICmsStorefrontViewModel
    {
    }
}
