using AndroidX.Fragment.App;

namespace AlmeTix.Android.SizingGuide
{
    /// <summary>
    /// Builds the page that shows a product's sizing guide.
    /// </summary>
    public interface ISizingGuideFragmentFactory
    {
        Fragment GetSizingGuideFragment(AlmeTix.Shared.Models.SizeGuide.SizingGuide result, string itemNumber, bool error);
    }
}
