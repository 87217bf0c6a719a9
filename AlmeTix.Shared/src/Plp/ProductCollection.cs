using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using AlmeTix.Shared.Plp.Item;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// The product list's tiles in an observable list, so a bound CollectionView sees each page
    /// added without the list being replaced (and its scroll kept).
    /// </summary>
    public class ProductCollection : IProductCollection
    {
        private readonly ObservableCollection<BasePlpItem> _list = new ObservableCollection<BasePlpItem>();

        public IReadOnlyList<BasePlpItem> List => _list;

        public void Clear() => _list.Clear();

        public void AddRange(IEnumerable<BasePlpItem> collection)
        {
            foreach (var item in collection)
            {
                _list.Add(item);
            }
        }

        /// <summary>
        /// Takes out the loading placeholders, ahead of the next page's items.
        /// </summary>
        public void RemoveLoadingItems()
        {
            foreach (var item in _list.OfType<LoadingPlpItem>().Cast<BasePlpItem>().Concat(_list.OfType<LoadingPlpColorChipsItem>()).ToList())
            {
                _list.Remove(item);
            }
        }
    }
}
