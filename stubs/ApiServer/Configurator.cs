// Stands in for the shop's HTTP API: the sofa configurator (data/configurator.json). A
// configuration is an address, /sofas/NAME/size-N/swatch-N/feet-N; each choice offered links to
// the configuration it makes, and the price is the size's plus the fabric group's.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public static class Configurator
    {
        static int Choice(string url, string name, int first) =>
            Regex.Match(url ?? "", $"/{name}-(\\d+)", RegexOptions.IgnoreCase) is { Success: true } m ? int.Parse(m.Groups[1].Value) : first;

        static string UrlOf(JsonNode sofa, int size, int swatch, int feet) => $"{sofa["Url"]}/size-{size}/swatch-{swatch}/feet-{feet}";

        /// <summary>The price of a size in a fabric, its title, or why they don't make a sofa.</summary>
        public static (decimal Price, string Title, string Refusal) PriceOf(string itemNumber, string optionCode, string fabricItem, string fabricOption)
        {
            var sofa = Data.Load("configurator");
            var size = sofa["Sizes"].AsArray().FirstOrDefault(s => Products.Code((string)s["ItemNumber"]) == Products.Code(itemNumber) && (string)s["OptionCode"] == optionCode);
            var group = sofa["SwatchGroups"].AsArray().FirstOrDefault(g => g["Swatches"].AsArray().Any(s => Products.Code((string)s["ItemNumber"]) == Products.Code(fabricItem) && (string)s["OptionCode"] == fabricOption));
            if (size == null || group == null) return (0, null, "Sorry, this combination is not available.");
            var swatch = group["Swatches"].AsArray().First(s => Products.Code((string)s["ItemNumber"]) == Products.Code(fabricItem));
            return ((decimal)size["Price"] + (decimal)group["Price"], $"{sofa["StyleTitle"]} {size["Title"]} in {group["Title"]} {swatch["Title"]}", null);
        }

        public static void MapConfigurator(this WebApplication app)
        {
            // The configuration's address follows "url=" as it stands: sort and filter choices are
            // appended to it with their own ? and &.
            app.MapGet("/catalogue/v3/{country}/{language}/content/GetSBCContent", (HttpContext http, string country) =>
            {
                var raw = Uri.UnescapeDataString(http.Request.QueryString.Value ?? "");
                var at = raw.IndexOf("url=", StringComparison.OrdinalIgnoreCase);
                var url = "/" + (at < 0 ? "" : raw[(at + 4)..]).TrimStart('/');
                var sofa = Data.Load("configurator");
                if (!url.StartsWith((string)sofa["Url"], StringComparison.OrdinalIgnoreCase)) return Results.NotFound();

                var sizes = sofa["Sizes"].AsArray();
                var groups = sofa["SwatchGroups"].AsArray();
                int sizeId = Choice(url, "size", (int)sizes[0]["SizeId"]), swatchId = Choice(url, "swatch", (int)groups[0]["Swatches"][0]["SwatchId"]), feetId = Choice(url, "feet", 1);
                var size = sizes.FirstOrDefault(s => (int)s["SizeId"] == sizeId);
                var group = groups.FirstOrDefault(g => g["Swatches"].AsArray().Any(s => (int)s["SwatchId"] == swatchId));
                var feet = sofa["Feet"].AsArray().FirstOrDefault(f => (int)f["FeetId"] == feetId);
                if (size == null || group == null || feet == null) return Results.NotFound();
                var swatch = group["Swatches"].AsArray().First(s => (int)s["SwatchId"] == swatchId);
                var symbol = Bag.Currency(country).Symbol;
                var price = (decimal)size["Price"] + (decimal)group["Price"];
                string delivery(JsonNode s) => $"{s["DeliveryWeeks"]} weeks";

                // Fabrics in quick delivery only (delivery=quick) and by price or name (sort=...).
                var quick = url.Contains("delivery=quick", StringComparison.OrdinalIgnoreCase);
                var byName = url.Contains("sort=name", StringComparison.OrdinalIgnoreCase);
                var swatchGroups = groups.OrderBy(g => byName ? 0m : (decimal)g["Price"]).Select(g => (JsonNode)new JsonObject
                {
                    ["ID"] = (int)g["ID"], ["Title"] = (string)g["Title"], ["Price"] = (decimal)g["Price"], ["Material"] = (string)g["Material"],
                    ["CompositionString"] = (string)g["CompositionString"], ["Description"] = (string)g["Description"],
                    ["Swatches"] = new JsonArray(g["Swatches"].AsArray().Where(s => !quick || (int)s["DeliveryWeeks"] <= 4)
                        .OrderBy(s => byName ? (string)s["Title"] : "").Select((s, i) => (JsonNode)new JsonObject
                        {
                            ["ParentId"] = (int)g["ID"], ["Title"] = (string)s["Title"], ["Selected"] = (int)s["SwatchId"] == swatchId, ["Sequence"] = i + 1,
                            ["Price"] = (decimal)size["Price"] + (decimal)g["Price"], ["DeliveryWeeks"] = (int)s["DeliveryWeeks"], ["DeliveryDesc"] = delivery(s),
                            ["Url"] = UrlOf(sofa, sizeId, (int)s["SwatchId"], feetId), ["ImageFileName"] = Products.Code((string)s["ItemNumber"]) + ".jpg",
                        }).ToArray()),
                }).ToArray();

                JsonNode option(string title, int cellType, string selection, string section, JsonNode[] items) => new JsonObject
                {
                    ["DisplayTitle"] = title, ["CellType"] = cellType, ["CurrentSelection"] = selection,
                    ["OptionSections"] = new JsonArray(new JsonObject { ["Title"] = section, ["Items"] = new JsonArray(items) }),
                };
                var data = new JsonObject
                {
                    ["StyleTitle"] = (string)sofa["StyleTitle"],
                    ["SelectedItem"] = new JsonObject
                    {
                        ["ItemNumber"] = (string)size["ItemNumber"], ["OptionCode"] = (string)size["OptionCode"],
                        ["LinkedItemNumber"] = (string)swatch["ItemNumber"], ["LinkedOptionCode"] = (string)swatch["OptionCode"],
                        ["SwatchItemNumber"] = (string)swatch["ItemNumber"], ["SwatchOptionCode"] = (string)swatch["OptionCode"],
                        ["Style"] = (string)sofa["StyleTitle"], ["Size"] = (string)size["Title"], ["Fabric"] = (string)group["Title"], ["Colour"] = (string)swatch["Title"],
                        ["Feet"] = (string)feet["Title"], ["StyleId"] = (int)sofa["StyleId"], ["SizeId"] = sizeId, ["SwatchId"] = swatchId, ["FeetId"] = feetId,
                        ["Title"] = $"{sofa["StyleTitle"]} {size["Title"]}", ["PageTitle"] = (string)sofa["StyleTitle"],
                        ["Height"] = (int)size["Height"], ["Width"] = (int)size["Width"], ["Depth"] = (int)size["Depth"],
                        ["Price"] = price, ["DeliveryWeeks"] = (int)swatch["DeliveryWeeks"], ["DeliveryDesc"] = delivery(swatch),
                        ["SwatchDescription"] = $"{group["Title"]} {swatch["Title"]}", ["CurrentUrl"] = UrlOf(sofa, sizeId, swatchId, feetId),
                        ["Description"] = (string)sofa["Description"],
                    },
                    ["Options"] = new JsonArray(
                        option("Size", 6, (string)size["Title"], "Choose a size", sizes.Select(s => (JsonNode)new JsonObject
                        {
                            ["Title"] = $"{s["Title"]} - {symbol}{(decimal)s["Price"] + (decimal)group["Price"]:0.00}", ["Selected"] = (int)s["SizeId"] == sizeId,
                            ["Url"] = UrlOf(sofa, (int)s["SizeId"], swatchId, feetId), ["DeliveryDesc"] = $"W {s["Width"]} x H {s["Height"]} x D {s["Depth"]} cm",
                        }).ToArray()),
                        option("Fabric", 1, $"{group["Title"]} {swatch["Title"]}", "Choose a fabric", swatchGroups.Select(g => (JsonNode)new JsonObject { ["Title"] = (string)g["Title"], ["SwatchGroups"] = new JsonArray(g) }).ToArray()),
                        option("Feet", 5, (string)feet["Title"], "Choose feet", sofa["Feet"].AsArray().Select(f => (JsonNode)new JsonObject
                        {
                            ["Title"] = (string)f["Title"], ["Selected"] = (int)f["FeetId"] == feetId, ["Url"] = UrlOf(sofa, sizeId, swatchId, (int)f["FeetId"]),
                        }).ToArray())),
                    ["PrimaryImagery"] = new JsonArray(new JsonObject { ["Key"] = "main", ["Image"] = Products.Code((string)size["ItemNumber"]) + ".jpg", ["ImageThumb"] = Products.Code((string)size["ItemNumber"]) + "t.jpg" },
                        new JsonObject { ["Key"] = "video", ["Image"] = Products.Code((string)size["ItemNumber"]) + "v.jpg", ["IsVideo"] = true, ["VideoUrl"] = $"{Server.Root(http)}/cdn/video/{sofa["StyleId"]}.mp4" }),
                    ["ItemImagery"] = new JsonArray(),
                    ["ProductTerms"] = sofa["Terms"].DeepClone(),
                    ["Properties"] = new JsonObject { ["fileSofaDimensions"] = Products.Code((string)size["ItemNumber"]) + "d.jpg" },
                };
                return Results.Json(new JsonObject
                {
                    ["SofaData"] = data,
                    ["Currency"] = new JsonObject { ["Code"] = Bag.Currency(country).Code, ["Symbol"] = symbol },
                    ["SortOptions"] = new JsonArray(new JsonObject { ["Value"] = "sort=price", ["DisplayName"] = "Price" }, new JsonObject { ["Value"] = "sort=name", ["DisplayName"] = "Name" }),
                    ["FilterOptions"] = new JsonArray(new JsonObject { ["Value"] = "delivery=quick", ["DisplayName"] = "Delivery in 4 weeks or less" }),
                });
            });
        }
    }
}
