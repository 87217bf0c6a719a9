namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// The contingency (outage) mode the app is told to show.
    /// </summary>
    public class ContingencyConfig
    {
        public string ContingencyType { get; set; }
    }
}
