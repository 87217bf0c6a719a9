namespace AlmeTix.Shared.Models.Monetate
{
    /// <summary>
    /// A countdown timer banner from a Monetate decision.
    /// </summary>
    public class CountDownTimerResponse
    {
        public string EndInUtc { get; set; }
        public bool ShowBanner { get; set; }
    }
}
