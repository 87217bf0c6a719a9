/*
 * Reports the device as connected only when network access is full Internet.
 */
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Extensions;

public static class EssentialsExtensions
{
    public static bool IsConnected(this IEssentials essentials)
    {
        return essentials.GetNetworkAccess() == Xamarin.Essentials.NetworkAccess.Internet;
    }
}
