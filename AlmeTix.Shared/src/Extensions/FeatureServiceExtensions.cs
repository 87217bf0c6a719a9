using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Extensions;

/// <summary>
/// Favourites come in two features: "Favourites" keeps them on the customer's account through the
/// shopping list API, "OfflineFavourites" keeps them on the device.
/// </summary>
public static class FeatureServiceExtensions
{
    public static bool IsAnyFavouritesFeatureActive(this IFeatureService featureService) =>
        featureService.IsFeatureActive(FeatureConstants.Favourites) || featureService.IsFeatureActive(FeatureConstants.OfflineFavourites);

    /// <summary>
    /// Offline favourites without the account ones: the shopping list API is not called.
    /// </summary>
    public static bool IsOnlyOfflineFavouritesFeatureActive(this IFeatureService featureService) =>
        featureService.IsFeatureActive(FeatureConstants.OfflineFavourites) && !featureService.IsFeatureActive(FeatureConstants.Favourites);
}
