using System.Collections.Generic;

namespace AlmeTix.Shared.Models.AZBrands
{
    /// <summary>
    /// The departments the brands directory lists, from the primary navigation.
    /// </summary>
    public class NavigationInfo
    {
        public List<Department> Departments { get; set; }
    }
}
