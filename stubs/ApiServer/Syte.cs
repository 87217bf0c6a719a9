// Stands in for the shop's HTTP API: the visual search service (Syte) that find similar, complete
// the look and visual search ask, under {BaseApiUrl}/syte/v1/{country}/{language}/, as the app's
// SytePlpService calls them, in the shapes of its SyteProductItem, SyteCompleteTheLookElement and
// SyteBoundsResponse:
//   GET  similar/{itemNumber}[?size=NAME]  products of the item's category, other than the item
//                                          (with size: only those with that size in stock)
//   GET  completethelook/{itemNumber}      the item's department's other categories, a product each
//   POST bounds   (body: the image bytes)  the object found in the photo: its dominant colour (most
//                                          of its pixels nearest one of the colours below) and the
//                                          category with the most colourways of that colour, as its
//                                          label; an image that does not decode, or a colour no
//                                          colourway has, gives no objects
//   GET  items?label={MappedLabel}         products of that category
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using SkiaSharp;

namespace ApiServer
{
    public static class Syte
    {
        static JsonObject Item(HttpContext context, JsonNode product) => new JsonObject
        {
            ["Sku"] = (string)product["itemNumber"],
            ["Title"] = (string)product["title"],
            ["Price"] = Products.Shown(context, Products.Current(product)),
            ["ImageUrl"] = Products.ImageBase(context) + (string)Products.Colourways(product).First()["images"][0],
        };

        static JsonArray Items(HttpContext context, System.Collections.Generic.IEnumerable<JsonNode> products) =>
            new JsonArray(products.Select(p => (JsonNode)Item(context, p)).ToArray());

        // The colours a photo is sorted into, named as the colourways' colours use them.
        static readonly (string Name, SKColor Colour)[] Palette =
        {
            ("Black", new SKColor(20, 20, 20)), ("White", new SKColor(245, 245, 245)), ("Grey", new SKColor(128, 128, 128)),
            ("Charcoal", new SKColor(60, 60, 65)), ("Navy", new SKColor(25, 35, 80)), ("Blue", new SKColor(50, 100, 200)),
            ("Teal", new SKColor(0, 128, 128)), ("Green", new SKColor(40, 130, 60)), ("Sage", new SKColor(155, 175, 145)),
            ("Khaki", new SKColor(140, 130, 80)), ("Yellow", new SKColor(240, 210, 40)), ("Ochre", new SKColor(200, 140, 30)),
            ("Camel", new SKColor(190, 140, 80)), ("Tan", new SKColor(210, 170, 120)), ("Stone", new SKColor(200, 190, 170)),
            ("Cream", new SKColor(245, 235, 205)), ("Pink", new SKColor(240, 160, 190)), ("Red", new SKColor(200, 30, 40)),
        };

        /// <summary>The palette colour most of the image's pixels are nearest to; null when it does not decode.</summary>
        static string Dominant(byte[] image)
        {
            using var codec = SKCodec.Create(new SKMemoryStream(image));
            using var bitmap = codec == null ? null : SKBitmap.Decode(codec);
            if (bitmap == null) return null;
            var step = Math.Max(1, Math.Max(bitmap.Width, bitmap.Height) / 100);
            var votes = new int[Palette.Length];
            for (var y = 0; y < bitmap.Height; y += step)
                for (var x = 0; x < bitmap.Width; x += step)
                {
                    var p = bitmap.GetPixel(x, y);
                    votes[Enumerable.Range(0, Palette.Length).MinBy(i => Square(p.Red - Palette[i].Colour.Red) + Square(p.Green - Palette[i].Colour.Green) + Square(p.Blue - Palette[i].Colour.Blue))]++;
                }
            return Palette[Array.IndexOf(votes, votes.Max())].Name;
        }

        static int Square(int v) => v * v;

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
                var colour = Dominant(body.ToArray());
                var category = Products.All().SelectMany(p => Products.Colourways(p).Select(c => (Category: (string)p["category"], Colour: (string)c["colour"])))
                    .Where(c => c.Colour.Split(' ').Contains(colour, StringComparer.OrdinalIgnoreCase))
                    .GroupBy(c => c.Category).OrderByDescending(g => g.Count()).Select(g => g.Key).FirstOrDefault();
                var bounds = new JsonArray();
                if (category != null)
                    bounds.Add(new JsonObject { ["Label"] = Navigation.Title(category), ["MappedLabel"] = category, ["Center"] = new JsonArray(0.5, 0.5) });
                return Results.Json(new JsonObject { ["Bounds"] = bounds });
            });

            syte.MapGet("/items", (HttpContext context, string label) =>
                Results.Json(Items(context, Products.All().Where(p => string.Equals((string)p["category"], label, StringComparison.OrdinalIgnoreCase)))));
        }
    }
}
