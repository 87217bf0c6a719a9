// Stands in for the shop's HTTP API: the rules of a personalisable item (its "personalisation"
// entry in data/products.json: how many lines of text and how long each may be).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace ApiServer
{
    public static class Personalisation
    {
        /// <summary>Why the text cannot be printed on the item, or null when it can.</summary>
        public static string Check(JsonNode product, IList<string> lines)
        {
            var rules = product?["personalisation"];
            if (rules == null) return "Sorry, this item cannot be personalised.";
            var maxLength = (int)rules["maxLength"];
            var maxLines = (int?)rules["lines"] ?? 1;
            if (lines.Count == 0 || lines.All(string.IsNullOrWhiteSpace)) return "Please enter your personalisation.";
            if (lines.Count > maxLines) return $"Please enter no more than {maxLines} line(s) of text.";
            if (lines.Any(l => (l ?? "").Length > maxLength)) return $"Please enter no more than {maxLength} characters.";
            return null;
        }
    }
}
