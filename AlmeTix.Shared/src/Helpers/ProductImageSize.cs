/*
 * Image sizes by use; BagNotifier shares StyleWith's value, 91.
 */
namespace AlmeTix.Shared.Helpers
{
    public enum ProductImageSize
    {
        StyleWith = 91,
        Outfit = 360,
        BagNotifier = StyleWith
    }
}
