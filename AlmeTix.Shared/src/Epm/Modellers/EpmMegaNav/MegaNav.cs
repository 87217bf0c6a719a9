using System.Collections.Generic;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Epm.Modellers.EpmMegaNav
{
    /// <summary>
    /// The mega navigation response as EPM sends it, before IMegaNavContentModeller turns it into
    /// the app's Navigation.
    /// </summary>
    public class MegaNav
    {
        public List<Department> Departments { get; set; }
    }
}
