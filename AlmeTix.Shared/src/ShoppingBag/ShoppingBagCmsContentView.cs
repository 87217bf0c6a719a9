using AlmeTix.Shared.CmsControl;

namespace AlmeTix.Shared.ShoppingBag
{
    /// <summary>
    /// The bag's CMS promotions, laid out as any CMS content inside a native screen.
    /// </summary>
    public class ShoppingBagCmsContentView : CmsContentView
    {
    }
}
