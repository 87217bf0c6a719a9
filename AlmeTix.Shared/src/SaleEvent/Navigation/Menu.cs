/*
 * A titled navigation menu whose MenuGroups list starts as an empty array rather than null.
 */
using System;
using System.Collections.Generic;

namespace AlmeTix.Shared.SaleEvent.Navigation
{
    public class Menu
    {
        public string MenuId { get; set; }
        public string Title { get; set; }
        public IReadOnlyList<MenuGroup> MenuGroups { get; set; } = Array.Empty<MenuGroup>();
    }
}
