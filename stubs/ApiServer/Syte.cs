// Stands in for the shop's HTTP API: the visual search service (Syte) that find similar, complete
// the look and visual search ask, under {BaseApiUrl}/syte/v1/{country}/{language}/. The app has no
// client of it yet (nothing implements ISytePlpService); these paths and shapes (the app's
// SyteProductItem, SyteCompleteTheLookElement and SyteBoundsResponse) are the ones chosen for it:
//   GET  similar/{itemNumber}[?size=NAME]  products of the item's category, other than the item
//                                          (with size: only those with that size in stock)
//   GET  completethelook/{itemNumber}      the item's department's other categories, a product each
//   POST bounds   (body: the image bytes)  the object found in the image: a catalogue image (as
//                                          /cdn/images/ serves it) gives its product's category as
//                                          MappedLabel; any other image gives no objects
//   GET  items?label={MappedLabel}         products of that category
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public static class Syte
    {
        static JsonObject Item(HttpContext context, JsonNode product) => new JsonObject
        {
            ["Sku"] = (string)product["itemNumber"],
            ["ImageUrl"] = Products.ImageBase(context) + (string)Products.Colourways(product).First()["images"][0],
        };

        static JsonArray Items(HttpContext context, System.Collections.Generic.IEnumerable<JsonNode> products) =>
            new JsonArray(products.Select(p => (JsonNode)Item(context, p)).ToArray());

        public static void Map(WebApplication app)
        {
            var syte = app.MapGroup("/syte/v1/{country}/{language}");
            syte.AddEndpointFilter(async (context, next) =>
                Config.Country(context.HttpContext.Request.RouteValues["country"] as string) == null ? Results.NotFound() : await next(context));

            syte.MapGet("/similar/{itemNumber}", (HttpContext context, string itemNumber, string size) =>
            {
                var (product, _) = Products.Find(itemNumber);
                if (product == null) return Results.NotFound();
                var similar = Products.All().Where(p => (string)p["category"] == (string)product["category"] && (string)p["itemNumber"] != (string)product["itemNumber"]);
                if (!string.IsNullOrEmpty(size))
                    similar = similar.Where(p => Products.Colourways(p).SelectMany(Products.Sizes).Any(s => string.Equals((string)s["name"], size, StringComparison.OrdinalIgnoreCase) && Products.Stock(s) > 0));
                return Results.Json(Items(context, similar));
            });

            syte.MapGet("/completethelook/{itemNumber}", (HttpContext context, string itemNumber) =>
            {
                var (product, _) = Products.Find(itemNumber);
                if (product == null) return Results.NotFound();
                var others = Products.All().Where(p => (string)p["department"] == (string)product["department"] && (string)p["category"] != (string)product["category"]);
                return Results.Json(new JsonArray(others.GroupBy(p => (string)p["category"]).Select(g => (JsonNode)new JsonObject
                {
                    ["Label"] = Navigation.Title(g.Key),
                    ["Items"] = Items(context, g.Take(1)),
                }).ToArray()));
            });

            syte.MapPost("/bounds", async (HttpContext context) =>
            {
                using var body = new MemoryStream();
                await context.Request.Body.CopyToAsync(body);
                var image = body.ToArray();
                var product = Products.All().FirstOrDefault(p => Products.Colourways(p).SelectMany(c => c["images"].AsArray()).Any(i => Images.Png("images/" + (string)i).AsSpan().SequenceEqual(image)));
                var bounds = new JsonArray();
                if (product != null)
                    bounds.Add(new JsonObject { ["Label"] = Navigation.Title((string)product["category"]), ["MappedLabel"] = (string)product["category"], ["Center"] = new JsonArray(0.5, 0.5) });
                return Results.Json(new JsonObject { ["Bounds"] = bounds });
            });

            syte.MapGet("/items", (HttpContext context, string label) =>
                Results.Json(Items(context, Products.All().Where(p => string.Equals((string)p["category"], label, StringComparison.OrdinalIgnoreCase)))));
        }
    }
}
