namespace AlmeTix.Shared.Models.OnScreenAdvertising
{
    /// <summary>
    /// The ad unit shown on one screen.
    /// </summary>
    public class AdScreenIdentifier
    {
        public string ScreenName { get; set; }
        public string AdUnitID { get; set; }
    }
}
