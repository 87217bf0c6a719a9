// Stands in for the shop's HTTP API: the collect-in-store enquiry, the stores near a postcode
// with their stock of one item option today (data/storestock.json, by store, colourway and size).
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;

namespace ApiServer
{
    public static class CollectInStore
    {
        /// <summary>Stores further than this from the postcode are not listed.</summary>
        const double NearbyMiles = 30;

        /// <summary>The store's stock of the item in the size the option names.</summary>
        public static int StockAt(string branchId, string itemNumber, string optionNumber)
        {
            var colourway = Products.Find(itemNumber).Colourway;
            var sizes = colourway?["sizes"].AsArray();
            var index = sizes == null ? -1 : sizes.ToList().FindIndex(s => (string)s["optionNumber"] == optionNumber);
            var stock = Data.Load("storestock")[branchId]?[(string)colourway?["itemNumber"] ?? ""];
            return index < 0 || stock == null ? 0 : (int)stock[index];
        }

        public static void MapCollectInStore(this WebApplication app)
        {
            // The app puts the enquiry after the help address (the app config's, or a country's
            // without "help/").
            foreach (var path in new[] { "/help/collectInStoreEnquiry", "/collectInStoreEnquiry" })
                app.MapGet(path, Enquiry);
        }

        /// <summary>itemOption is the item number followed by the two-digit option number.</summary>
        static JsonObject Enquiry(string location, string itemOption)
        {
            var options = new JsonArray();
            var place = Places.Find(location);
            var code = itemOption ?? "";
            if (place != null && code.Length > 2)
            {
                string item = code[..^2], option = code[^2..];
                var now = DateTime.Now;
                var branches = Stores.StoresOf("gb").Concat(Stores.StoresOf("ie"))
                    .Select(s => (Store: s, Miles: Places.Miles(place.Value.Lat, place.Value.Lon, (double)s["Details"]["Latitude"], (double)s["Details"]["Longitude"])))
                    .Where(s => s.Miles <= NearbyMiles).OrderBy(s => s.Miles)
                    .Select(s =>
                    {
                        // Within the last hour before closing (or after it) the item is collected
                        // tomorrow, from the store's opening time then.
                        var days = s.Store["DetailedOpeningHours"].AsArray();
                        var todayIndex = days.ToList().FindIndex(d => (bool)d["IsToday"]);
                        JsonNode today = days[todayIndex], tomorrow = days[(todayIndex + 1) % days.Count];
                        var closingSoon = now.TimeOfDay >= TimeSpan.Parse((string)today["CloseTime"]) - TimeSpan.FromHours(1);
                        var address = s.Store["Details"]["Address"];
                        return (JsonNode)new JsonObject
                        {
                            ["BranchNumber"] = (string)s.Store["BranchId"],
                            ["Stock"] = StockAt((string)s.Store["BranchId"], item, option),
                            ["IsClosingSoon"] = closingSoon,
                            ["BranchData"] = new JsonObject
                            {
                                ["BranchName"] = (string)s.Store["BranchName"],
                                ["BranchDisplayAddress"] = string.Join(", ", new[] { (string)address["AddressLine"], (string)address["Street"], (string)address["Town"] }.Where(p => !string.IsNullOrEmpty(p))),
                                ["BranchPostcode"] = (string)address["PostalCode"],
                                ["Distance"] = Math.Round(s.Miles, 1),
                                ["OpeningTime"] = (string)tomorrow["OpenTime"],
                                ["CistOpeningMessage"] = $"{today["OpenTime"]} - {today["CloseTime"]}",
                            },
                        };
                    }).ToArray();
                if (branches.Length > 0)
                    options.Add(new JsonObject { ["ItemOptionName"] = code, ["Branches"] = new JsonArray(branches) });
            }
            return new JsonObject { ["ItemOptions"] = options };
        }
    }
}
