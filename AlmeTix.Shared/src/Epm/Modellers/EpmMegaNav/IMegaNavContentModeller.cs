/*
 * Turns a mega nav response into the Navigation model, synchronously.
 */
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Epm.Modellers.EpmMegaNav
{
    public interface IMegaNavContentModeller
    {
        Navigation ModelNavigationFromEpmMeganavResponse(MegaNav megaNavResponse);
    }
}
