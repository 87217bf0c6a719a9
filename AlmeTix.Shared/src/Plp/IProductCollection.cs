using System.Collections.Generic;
using AlmeTix.Shared.Plp.Item;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// An interface to represent a collection of <see cref="BasePlpItem"/>
    /// </summary>
    public interface IProductCollection
    {
        /// <summary>
        /// Gets the list of <see cref="BasePlpItem"/>
        /// </summary>
        IReadOnlyList<BasePlpItem> List { get; }

        /// <summary>
        /// Clears the collection
        /// </summary>
        void Clear();

        /// <summary>
        /// Adds a range of <see cref="BasePlpItem"/> to the collection
        /// </summary>
        /// <param name="collection">The collection to add to the list</param>
        void AddRange(IEnumerable<BasePlpItem> collection);
    }
}
