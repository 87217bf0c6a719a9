/*
 * Declares image lookups for the current sale event and a banner action.
 */
namespace AlmeTix.Shared.SaleEvent.Banners
{
    public interface IBannerService
    {
        string GetCurrentEventImageUrl(string imageName);

        string GetCurrentEventHomeImagePath();

        void ExecuteBannerAction();
    }
}
