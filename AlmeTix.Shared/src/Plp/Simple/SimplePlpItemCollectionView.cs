using Xamarin.Forms;

namespace AlmeTix.Shared.Plp.Simple
{
    /// <summary>
    /// A product list's tiles, two to a row, for a list that comes whole (find similar's): no
    /// pages to load and no filters above it.
    /// </summary>
    public class SimplePlpItemCollectionView : CollectionView
    {
        public SimplePlpItemCollectionView()
        {
            ItemsLayout = new GridItemsLayout(2, ItemsLayoutOrientation.Vertical);
        }
    }
}
