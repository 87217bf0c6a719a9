/*
 * Root of the navigation payload: an Id plus its menus, which start as an empty array rather than
 * null.
 */
using System;
using System.Collections.Generic;

namespace AlmeTix.Shared.SaleEvent.Navigation
{
    public class NavigationData
    {
        public string Id { get; set; }

        /// <summary>
        /// The sale departments.
        /// </summary>
        public IReadOnlyList<Menu> Menus { get; set; } = Array.Empty<Menu>();
    }
}
