using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Extensions;

public static class FeatureServiceExtensions
{
    /// <summary>
    /// With "OfflineFavourites" on, favourites are kept on the device only and the shopping list
    /// API is not called.
    /// </summary>
    public static bool IsOnlyOfflineFavouritesFeatureActive(this IFeatureService featureService) =>
        featureService.IsFeatureActive(FeatureConstants.OfflineFavourites);

    /// <summary>
    /// Favourites are offered when either the favourites feature or offline favourites is on.
    /// </summary>
    public static bool IsAnyFavouritesFeatureActive(this IFeatureService featureService) =>
        featureService.IsFeatureActive(FeatureConstants.Favourites) || featureService.IsOnlyOfflineFavouritesFeatureActive();
}
