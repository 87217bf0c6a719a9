namespace AlmeTix.Shared.GoogleAds
{
    /// <summary>
    /// Extra data a caller may give IGoogleAdService.CreateRequest for an advert request.
    /// </summary>
    public interface IGoogleAdRequestData
    {
    }
}
