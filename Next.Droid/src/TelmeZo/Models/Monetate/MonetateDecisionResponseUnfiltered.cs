using AlmeTix.Shared.Models.Monetate;

namespace TelmeZo.Models.Monetate
{
    /// <summary>
    /// The decision engine's whole reply: the decisions under data, and under meta the visitor
    /// id the engine gave, kept for later requests.
    /// </summary>
    public class MonetateDecisionResponseUnfiltered
    {
        public MonetateDecisionResponse data { get; set; }
        public MonetateResponseMeta meta { get; set; }
    }

    public class MonetateResponseMeta
    {
        public string monetateId { get; set; }
    }
}
