/*
 * Single callback asking the size selector's size guide to reload its view.
 */
namespace AlmeTix.Shared.SizeSelector
{
    public interface ISizeSelectorSizeGuideListener
    {
        void ReloadView();
    }
}
