// Stands in for the shop's HTTP API: the store locator (all stores, store types, one store, free
// text search), with the towns and postcode districts (data/places.json) that give a position.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public static class Stores
    {
        public static void MapStores(this WebApplication app)
        {
            const string root = "/stores/store/v2/{country}/{language}";
            app.MapGet(root + "/store/all", (string country) => new JsonObject { ["Stores"] = new JsonArray(StoresOf(country).ToArray<JsonNode>()) });
            app.MapGet(root + "/store/types", () => new JsonObject { ["Types"] = Data.Load("stores")["Types"].DeepClone() });
            app.MapGet(root + "/store/{branchId}", (string country, string branchId) =>
            {
                var store = StoresOf(country).FirstOrDefault(s => (string)s["BranchId"] == branchId);
                return store == null ? Results.NotFound() : Results.Json(new JsonObject { ["Store"] = store });
            });
            // Stores whose name or address holds the keyword; a keyword that names a known place
            // gives the stores nearest to it instead. Distance is filled in miles when a place is known.
            app.MapGet(root + "/search/text", (string country, string keyword, int? pageNumber, int? pageSize) =>
            {
                var text = (keyword ?? "").Trim();
                var stores = StoresOf(country).Where(s => Matches(s, text)).ToList();
                var place = Places.Find(text);
                if (stores.Count == 0 && place != null)
                    stores = StoresOf(country).ToList();
                if (place != null)
                {
                    foreach (var s in stores)
                        s["Distance"] = Math.Round(Places.Miles(place.Value.Lat, place.Value.Lon, (double)s["Details"]["Latitude"], (double)s["Details"]["Longitude"]), 1);
                    stores = stores.OrderBy(s => (double)s["Distance"]).ToList();
                }
                int size = Math.Max(1, pageSize ?? 21), page = Math.Max(1, pageNumber ?? 1);
                return new JsonObject { ["Stores"] = new JsonArray(stores.Skip((page - 1) * size).Take(size).ToArray<JsonNode>()) };
            });
        }

        /// <summary>The country's stores, each with today's opening hours marked.</summary>
        public static JsonObject[] StoresOf(string country)
        {
            var today = DateTime.Now.DayOfWeek.ToString();
            var stores = Data.Load("stores")["Stores"].AsArray()
                .Where(s => string.Equals((string)s["CountryCode"], country, StringComparison.OrdinalIgnoreCase))
                .Select(s => s.DeepClone().AsObject()).ToArray();
            foreach (var day in stores.SelectMany(s => s["DetailedOpeningHours"].AsArray()))
                day["IsToday"] = (string)day["DayName"] == today;
            return stores;
        }

        static bool Matches(JsonObject store, string text)
        {
            if (text.Length == 0) return false;
            var address = store["Details"]["Address"].AsObject().Select(p => (string)p.Value);
            return address.Append((string)store["BranchName"])
                .Any(v => v != null && v.Contains(text, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>Towns and postcode districts with their positions (data/places.json).</summary>
    public static class Places
    {
        public static (string Name, double Lat, double Lon)? Find(string text)
        {
            var key = (text ?? "").Split(',')[0].Trim();
            if (key.Length == 0) return null;
            // A full postcode is looked up by its district, the part before the space.
            var district = key.Split(' ')[0];
            foreach (var p in Data.Load("places").AsArray())
            {
                var name = (string)p["Name"];
                if (string.Equals(name, key, StringComparison.OrdinalIgnoreCase)
                    || p["Postcodes"].AsArray().Any(c => string.Equals((string)c, district, StringComparison.OrdinalIgnoreCase)))
                    return (name, (double)p["Latitude"], (double)p["Longitude"]);
            }
            return null;
        }

        /// <summary>Great-circle distance in miles.</summary>
        public static double Miles(double lat1, double lon1, double lat2, double lon2)
        {
            double rad(double d) => d * Math.PI / 180;
            var a = Math.Pow(Math.Sin(rad(lat2 - lat1) / 2), 2)
                + Math.Cos(rad(lat1)) * Math.Cos(rad(lat2)) * Math.Pow(Math.Sin(rad(lon2 - lon1) / 2), 2);
            return 3958.8 * 2 * Math.Asin(Math.Sqrt(a));
        }
    }
}
