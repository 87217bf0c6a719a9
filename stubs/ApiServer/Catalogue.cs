// Stands in for the shop's HTTP API: a product by its item number (item/{code}, the product page's
// Content; item/{code}/stockoptions, its sizes; item/fromStyle/{style}), its sizing guide
// (SizingGuide/{code}, from data/sizingguides.json) and the A-Z brands directory (content/brands,
// optionally content/brands/{department}). An unknown item answers 404, which the app reads as no
// content (the barcode scanner then shows its not-found page).
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace ApiServer
{
    public static class Catalogue
    {
        public static void Map(RouteGroupBuilder catalogue)
        {
            catalogue.MapGet("/item/{itemNumber}", (HttpContext context, string itemNumber) =>
            {
                var (product, colourway) = Products.Find(itemNumber);
                return product == null ? Results.NotFound() : Results.Json(new JsonObject { ["Content"] = Products.Content(context, product, colourway) });
            });

            // A style is the product's own (first) item number.
            catalogue.MapGet("/item/fromstyle/{style}", (HttpContext context, string style) =>
            {
                var product = Products.All().FirstOrDefault(p => Products.Code((string)p["itemNumber"]) == Products.Code(style));
                return product == null ? Results.NotFound() : Results.Json(new JsonObject { ["Content"] = Products.Content(context, product, Products.Colourways(product).First()) });
            });

            catalogue.MapGet("/item/{itemNumber}/stockoptions", (HttpContext context, string itemNumber) =>
            {
                var (product, colourway) = Products.Find(itemNumber);
                return product == null ? Results.NotFound() : Results.Json(new JsonObject { ["ItemOptionInfo"] = Products.OptionInfo(product, colourway, context) });
            });

            // A product with no guide, or an unknown one, answers Valid false, as the app's own fallback does.
            catalogue.MapGet("/sizingguide/{itemNumber}", (HttpContext context, string itemNumber) =>
            {
                var (product, _) = Products.Find(itemNumber);
                var guide = product?["sizingGuide"] is JsonNode id ? Data.Load("sizingguides")[(string)id] : null;
                return Results.Json(guide == null ? new JsonObject { ["Valid"] = false } : SizingGuide((string)product["sizingGuide"], guide));
            });

            catalogue.MapGet("/content/brands/{department?}", (HttpContext context, string department) =>
            {
                var products = Products.All().Where(p => department == null || string.Equals((string)p["department"], department, StringComparison.OrdinalIgnoreCase)).ToList();
                if (products.Count == 0) return Results.NotFound();
                var byLetter = products.Select(p => (string)p["brand"]).Distinct().OrderBy(b => b, StringComparer.OrdinalIgnoreCase)
                    .GroupBy(b => char.ToUpperInvariant(b[0]).ToString()).ToList();
                return Results.Json(new JsonObject
                {
                    ["ActiveAlphabet"] = new JsonArray(byLetter.Select(g => (JsonNode)g.Key).ToArray()),
                    ["BrandCategory"] = new JsonArray(new JsonObject { ["Name"] = "All", ["IsActive"] = true, ["CategoryBanner"] = new JsonArray() }),
                    ["BrandDirectory"] = new JsonArray(byLetter.Select(g => (JsonNode)new JsonObject
                    {
                        ["BrandLabels"] = new JsonArray(g.Select(b => (JsonNode)new JsonObject
                        {
                            ["Name"] = b,
                            ["ApiUrl"] = Products.Base(context) + "category/" + (department == null ? "" : department.ToLowerInvariant() + "/") + "brand-" + b.ToLowerInvariant(),
                        }).ToArray()),
                    }).ToArray()),
                });
            });
        }

        /// <summary>The guide's table in centimetres and in inches (one switch each), with how to measure.</summary>
        static JsonObject SizingGuide(string id, JsonNode guide)
        {
            var columns = guide["columns"].AsArray().Select(c => (string)c).ToList();
            var header = new JsonObject { ["IsHeader"] = true, ["Cells"] = new JsonArray(new[] { "Size" }.Concat(columns).Select(c => (JsonNode)new JsonObject { ["Title"] = c }).ToArray()) };
            var rows = new JsonArray { header };
            foreach (var (size, values) in guide["rows"].AsObject())
            {
                var cells = new JsonArray(new JsonObject { ["Title"] = size });
                foreach (var cm in values.AsArray().Select(v => (decimal)v))
                    cells.Add(new JsonObject { ["Title"] = "", ["Measurements"] = new JsonObject { ["CM"] = cm.ToString("0.#", CultureInfo.InvariantCulture), ["Inches"] = (cm / 2.54m).ToString("0.#", CultureInfo.InvariantCulture) } });
                rows.Add(new JsonObject { ["IsHeader"] = false, ["Cells"] = cells });
            }
            var steps = guide["measure"].AsArray().Select(s => (string)s).ToList();
            return new JsonObject
            {
                ["Valid"] = true,
                ["Links"] = new JsonArray(new JsonObject { ["Text"] = (string)guide["title"], ["Url"] = "#" + id }),
                ["Switches"] = new JsonArray(new JsonObject { ["Title"] = "cm", ["Value"] = "CM", ["Selected"] = true }, new JsonObject { ["Title"] = "inches", ["Value"] = "Inches", ["Selected"] = false }),
                ["SizeGuideTables"] = new JsonArray(new JsonObject { ["Id"] = id, ["Title"] = (string)guide["title"], ["Rows"] = rows }),
                ["MeasureInstructions"] = new JsonObject
                {
                    ["Header"] = "How to measure",
                    ["Instructions"] = new JsonArray(steps.Select((s, i) => (JsonNode)new JsonObject { ["Index"] = i + 1, ["Title"] = s.Split(':')[0], ["Description"] = s.Split(':', 2)[1].Trim() }).ToArray()),
                },
            };
        }
    }
}
