namespace AlmeTix.Shared.Models.Monetate
{
    /// <summary>
    /// A countdown timer banner from a Monetate decision.
    /// </summary>
    public class CountDownTimerResponse
    {
        public string EndInUtc { get; set; }
        /// <summary>
        /// "True" when the banner is to be shown, as the service writes it.
        /// </summary>
        public string ShowBanner { get; set; }
    }
}
