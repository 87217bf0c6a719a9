using System.Collections.Generic;
using Newtonsoft.Json;
using AlmeTix.Shared.Enumerations.Monetate;
using AlmeTix.Shared.Helpers;

namespace AlmeTix.Shared.Models.Monetate
{
    /// <summary>
    /// A Monetate decision response: one response per decision request, each with its actions.
    /// </summary>
    public class MonetateDecisionResponse
    {
        public List<MonetateDecision> responses { get; set; }
    }

    public class MonetateDecision
    {
        public List<MonetateAction> actions { get; set; }
    }

    /// <summary>
    /// One action of a decision: a JSON action (json) or a recommendation action (Items) for a
    /// component.
    /// </summary>
    public class MonetateAction
    {
        public string actionType { get; set; }
        public string component { get; set; }
        public MonetateActionJson json { get; set; }
        public List<MonetateProductFeed> Items { get; set; } = new List<MonetateProductFeed>();
    }

    public class MonetateActionJson
    {
        /// <summary>
        /// Null when the action names no group or one the app does not know.
        /// </summary>
        [JsonConverter(typeof(TolerantEnumConverter))]
        public ControlGroupTypes? controlGroupType { get; set; }
        public List<string> features { get; set; }
        public string imageURL { get; set; }
        public string messageType { get; set; }
        public string variable { get; set; }
        public string countDownEndTime { get; set; }
        public List<MonetateTitle> titles { get; set; }
    }
}
