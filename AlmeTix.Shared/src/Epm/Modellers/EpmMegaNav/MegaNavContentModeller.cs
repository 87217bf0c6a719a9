using System.Linq;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Epm.Modellers.EpmMegaNav
{
    /// <summary>
    /// The app's Navigation from EPM's mega nav: its departments, in the order EPM sends them,
    /// without empty entries. No response gives no navigation.
    /// </summary>
    public class MegaNavContentModeller : IMegaNavContentModeller
    {
        public Navigation ModelNavigationFromEpmMeganavResponse(MegaNav megaNavResponse)
        {
            if (megaNavResponse == null)
            {
                return null;
            }

            return new Navigation
            {
                Departments = megaNavResponse.Departments?.Where(department => department != null).ToList()
                              ?? new System.Collections.Generic.List<Department>()
            };
        }
    }
}
