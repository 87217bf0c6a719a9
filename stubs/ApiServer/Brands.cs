// Stands in for the shop's HTTP API: the A to Z brands directory (content/brands, and
// content/brands/{department} for one department's brands), computed from the catalogue's products:
// the letters that begin a brand, the brands under each letter in order, and the "All" category's
// banners; each brand links to its category listing (category/brand-NAME, or
// category/{department}/brand-NAME) that Search.cs answers.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace ApiServer
{
    public static class Brands
    {
        static IResult Directory(HttpContext context, string department)
        {
            var products = Products.All().Where(p => department == null || string.Equals((string)p["department"], department, StringComparison.OrdinalIgnoreCase)).ToList();
            if (products.Count == 0) return Results.NotFound();
            string Link(string brand) => Products.Base(context) + "category/" + (department == null ? "" : department.ToLowerInvariant() + "/") + "brand-" + brand.ToLowerInvariant();
            var groups = products.Select(p => (string)p["brand"]).Distinct().OrderBy(b => b, StringComparer.OrdinalIgnoreCase)
                .GroupBy(b => char.ToUpperInvariant(b[0]).ToString()).ToList();
            return Results.Json(new JsonObject
            {
                ["ActiveAlphabet"] = new JsonArray(groups.Select(g => (JsonNode)g.Key).ToArray()),
                ["BrandDirectory"] = new JsonArray(groups.Select(g => (JsonNode)new JsonObject
                {
                    ["BrandLabels"] = new JsonArray(g.Select(b => (JsonNode)new JsonObject { ["Name"] = b, ["ApiUrl"] = Link(b) }).ToArray()),
                }).ToArray()),
                ["BrandCategory"] = new JsonArray(new JsonObject
                {
                    ["Name"] = "All",
                    ["CategoryBanner"] = new JsonArray(groups.SelectMany(g => g).Select(b => (JsonNode)new JsonObject
                    {
                        ["Image"] = $"{Server.Root(context)}/cdn/brands/{b.ToLowerInvariant()}.png",
                        ["Url"] = Link(b),
                    }).ToArray()),
                }),
            });
        }

        public static void Map(RouteGroupBuilder catalogue)
        {
            catalogue.MapGet("/content/brands", (HttpContext context) => Directory(context, null));
            catalogue.MapGet("/content/brands/{department}", (HttpContext context, string department) => Directory(context, department));
        }
    }
}
