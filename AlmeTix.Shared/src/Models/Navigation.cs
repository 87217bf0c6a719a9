using System.Collections.Generic;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// The shop's navigation: its departments in bar order.
    /// </summary>
    public class Navigation
    {
        public List<Department> Departments { get; set; } = new List<Department>();
    }
}
