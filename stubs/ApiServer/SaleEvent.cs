// Stands in for the shop's HTTP API: the sale event's admin service (the live event, a shopper's
// slot, its navigation), its search service (q=KEYWORD followed by NAME:VALUE filters, page, sort)
// and its order service (the wish list and the sale bag, kept per visitor by a cookie). Only
// catalogue items with a sale price are in the event.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public static class SaleEvent
    {
        const string VisitorCookie = "SaleEventVisitor";
        const int WishListMaxEntries = 150;
        static readonly ConcurrentDictionary<string, List<JsonObject>> bags = new ConcurrentDictionary<string, List<JsonObject>>();

        static bool Live(JsonNode sale) => DateTime.UtcNow >= DateTime.Parse((string)sale["Start"]).ToUniversalTime() && DateTime.UtcNow <= DateTime.Parse((string)sale["End"]).ToUniversalTime();

        /// <summary>The visitor the cookie names, given a new cookie on the first call.</summary>
        static string VisitorOf(HttpContext http)
        {
            var id = http.Request.Cookies[VisitorCookie];
            if (string.IsNullOrEmpty(id))
            {
                id = Guid.NewGuid().ToString("N");
                http.Response.Cookies.Append(VisitorCookie, id, new CookieOptions { Path = "/" });
            }
            return id;
        }

        static (JsonNode Product, JsonNode Colourway) SaleItem(string itemNumber)
        {
            var found = Products.Find(itemNumber);
            return found.Product?["salePrice"] == null ? (null, null) : found;
        }

        static JsonObject BasketItem(JsonObject line)
        {
            var (product, colourway) = SaleItem((string)line["ItemNumber"]);
            var size = Bag.SizeOf(colourway, (string)line["OptionNumber"]);
            var stock = (int?)size?["stock"] ?? 0;
            var quantity = (int)line["Quantity"];
            return new JsonObject
            {
                ["ItemId"] = (int)line["ItemId"], ["ItemNumber"] = (string)colourway?["itemNumber"], ["OptionNumber"] = (string)line["OptionNumber"], ["SizeCode"] = (string)line["OptionNumber"],
                ["ItemDescription"] = (string)product?["title"], ["OptionDescription"] = (string)size?["name"], ["ImageURL"] = (string)colourway?["images"]?[0],
                ["Price"] = product == null ? 0 : Products.Current(product), ["Quantity"] = quantity,
                ["StockStatus"] = stock == 0 ? 2 : stock < quantity ? 3 : 0,
                ["StockMessage"] = stock == 0 ? "Sold Out" : stock < quantity ? $"Only {stock} left" : "In Stock",
                ["QuantityList"] = new JsonArray(Enumerable.Range(1, Math.Max(1, Math.Min(stock, Bag.MaxLineQuantity))).Select(i => (JsonNode)i).ToArray()),
            };
        }

        static string Title(string code) => CultureInfo.InvariantCulture.TextInfo.ToTitleCase(code);

        static IEnumerable<JsonNode> SaleItems() => Products.All().Where(p => p["salePrice"] != null);

        const int PageSize = 24;
        static readonly string[] FacetNames = { "department", "category", "brand" };

        /// <summary>Sale items whose title, category, department or brand hold every word of the
        /// keyword, filtered by NAME:VALUE terms; facets counted over the items matching the other
        /// facets' choices; sorted by price (price or -price) or name; a page of 24 from page 0.</summary>
        static IResult Search(HttpContext http)
        {
            var terms = Uri.UnescapeDataString((string)http.Request.Query["q"] ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var filters = terms.Where(t => t.Contains(':')).Select(t => (Name: t[..t.IndexOf(':')].ToLowerInvariant(), Value: t[(t.IndexOf(':') + 1)..])).ToList();
            var words = terms.Where(t => !t.Contains(':')).ToList();
            bool matches(JsonNode p, string skip) =>
                words.All(w => FacetNames.Append("title").Any(f => ((string)p[f] ?? "").Contains(w, StringComparison.OrdinalIgnoreCase)))
                && filters.Where(f => f.Name != skip).GroupBy(f => f.Name).All(g => g.Any(f => string.Equals((string)p[g.Key], f.Value, StringComparison.OrdinalIgnoreCase)));
            var items = SaleItems().Where(p => matches(p, null)).ToList();
            var sort = ((string)http.Request.Query["sort"] ?? "").ToLowerInvariant();
            items = sort switch
            {
                "price" => items.OrderBy(Products.Current).ToList(),
                "-price" => items.OrderByDescending(Products.Current).ToList(),
                "name" => items.OrderBy(p => (string)p["title"]).ToList(),
                _ => items,
            };
            int.TryParse(http.Request.Query["page"], out var page);
            var facets = FacetNames.Select(f => (JsonNode)new JsonObject
            {
                ["Title"] = Title(f), ["Code"] = f,
                ["FacetItems"] = new JsonArray(SaleItems().Where(p => matches(p, f)).GroupBy(p => (string)p[f]).OrderBy(g => g.Key).Select(g => (JsonNode)new JsonObject
                {
                    ["Title"] = Title(g.Key), ["Code"] = g.Key, ["Count"] = g.Count(),
                    ["Selected"] = filters.Any(x => x.Name == f && string.Equals(x.Value, g.Key, StringComparison.OrdinalIgnoreCase)), ["Hidden"] = false,
                }).ToArray()),
            }).ToArray();
            var products = items.Skip(page * PageSize).Take(PageSize).SelectMany(p => Products.Colourways(p).Select(c => (JsonNode)new JsonObject
            {
                ["ItemNumber"] = (string)c["itemNumber"], ["Title"] = (string)p["title"], ["Brand"] = (string)p["brand"], ["Department"] = (string)p["department"],
                ["Colour"] = (string)c["colour"], ["Composition"] = (string)p["composition"],
                ["Imagery"] = new JsonObject { ["Title"] = (string)p["title"], ["LargeImage"] = Products.ImageBase(http) + (string)c["images"][0], ["ThumbImage"] = Products.ImageBase(http) + (string)c["images"][0] },
                ["Options"] = new JsonArray(Products.Sizes(c).Select(z => (JsonNode)new JsonObject
                {
                    ["OptionNo"] = (string)z["optionNumber"], ["Title"] = (string)z["name"], ["SizeCode"] = (string)z["optionNumber"],
                    ["Status"] = (string)Products.StockOf(Products.Stock(z))["Status"] switch { "SoldOut" => 2, "LowStock" => 3, _ => 0 },
                    ["Balance"] = Products.Stock(z), ["SellingPrice"] = Products.Current(p), ["OriginalPrice"] = Products.Price(p),
                }).ToArray()),
            })).ToArray();
            return Results.Json(new JsonObject
            {
                ["Title"] = string.Join(" ", words),
                ["Products"] = new JsonArray(products),
                ["Facets"] = new JsonArray(facets),
                ["Pagination"] = new JsonObject { ["TotalItems"] = items.Count, ["CurrentPage"] = page, ["PageSize"] = PageSize, ["TotalPages"] = (items.Count + PageSize - 1) / PageSize },
            });
        }

        public static void MapSaleEvent(this WebApplication app)
        {
            app.MapPost("/saleevent/admin/Event/Fetch", () =>
            {
                var sale = Data.Load("saleevent");
                return new JsonObject { ["Events"] = Live(sale) ? new JsonArray(sale["Event"].DeepClone()) : new JsonArray() };
            });
            // The account's slot in the event: shopping while its slot runs, a countdown before it.
            app.MapPost("/saleevent/admin/Session/Fetch", (JsonObject request) =>
            {
                var sale = Data.Load("saleevent");
                var slot = sale["Slots"].AsArray().FirstOrDefault(s => (string)s["AccountNumber"] == (string)request["AccountNumber"]);
                if (!Live(sale) || slot == null || !string.Equals((string)request["EventCode"], (string)sale["Event"]["Code"], StringComparison.OrdinalIgnoreCase))
                    return Results.Json(new JsonObject { ["Session"] = null, ["SlotStatus"] = 0 });
                DateTime start = DateTime.Parse((string)slot["Start"]).ToUniversalTime(), end = DateTime.Parse((string)slot["End"]).ToUniversalTime();
                var status = DateTime.UtcNow < start ? 3 : DateTime.UtcNow <= end ? 2 : 4;
                return Results.Json(new JsonObject { ["Session"] = $"{request["AccountNumber"]}-{sale["Event"]["Code"]}", ["SlotStatus"] = status, ["ExpiryDate"] = end });
            });

            // One menu for the event: a group per department, a link per category with sale items.
            app.MapPost("/saleevent/admin/Navigation/Fetch", () =>
            {
                var sale = Data.Load("saleevent");
                var groups = SaleItems().GroupBy(p => (string)p["department"]).Select(d => (JsonNode)new JsonObject
                {
                    ["MenuGroupId"] = d.Key, ["Title"] = Title(d.Key), ["MenuId"] = "sale",
                    ["Products"] = new JsonArray(d.Select(p => (string)p["category"]).Distinct().Select(c => (JsonNode)new JsonObject
                    {
                        ["MenuGroupItemId"] = $"{d.Key}-{c}", ["Title"] = Title(c), ["MenuGroupId"] = d.Key, ["Link"] = $"/search?q={c}%20department:{d.Key}%20",
                    }).ToArray()),
                }).ToArray();
                var data = new JsonObject { ["Id"] = "sale", ["Menus"] = new JsonArray(new JsonObject { ["MenuId"] = "sale", ["Title"] = (string)sale["Event"]["BrandingName"], ["MenuGroups"] = new JsonArray(groups) }) };
                return new JsonObject { ["Navigation"] = new JsonObject { ["Id"] = "sale", ["NavigationData"] = data.ToJsonString() } };
            });

            // The search: the links above go to the server root, the sort and filter addresses to
            // the order service's base, the search service's own base is kept too.
            foreach (var path in new[] { "/search", "/saleevent/search/search", "/saleevent/order/search" })
                app.MapGet(path, (HttpContext http) => Search(http));

            const string order = "/saleevent/order/api";
            app.MapGet(order + "/WishList", (HttpContext http) =>
            {
                var v = Shoppers.VisitorOf(VisitorOf(http));
                lock (v)
                    return new JsonArray(v.WishList.Select(w =>
                    {
                        var item = (JsonObject)w.DeepClone();
                        var product = SaleItem((string)w["ItemNumber"]).Product;
                        if (product != null)
                        {
                            item["Price"] = $"{Bag.Currency("gb").Symbol}{Products.Current(product):0.00}";
                            item["RawPrice"] = Products.Current(product).ToString("0.00", CultureInfo.InvariantCulture);
                        }
                        return (JsonNode)item;
                    }).ToArray());
            });
            app.MapPost(order + "/WishList", (HttpContext http, JsonObject item) =>
            {
                if (SaleItem((string)item["ItemNumber"]).Product == null) return Results.BadRequest();
                var v = Shoppers.VisitorOf(VisitorOf(http));
                lock (v)
                {
                    if (v.WishList.Count >= WishListMaxEntries || v.WishList.Any(w => Products.Code((string)w["ItemNumber"]) == Products.Code((string)item["ItemNumber"])))
                        return Results.Conflict();
                    item["IsAddToBagProcessing"] = false;
                    v.WishList.Add(item);
                }
                return Results.Json(new JsonObject());
            });
            app.MapDelete(order + "/WishList/{itemNumber}", (HttpContext http, string itemNumber) =>
            {
                var v = Shoppers.VisitorOf(VisitorOf(http));
                lock (v) v.WishList.RemoveAll(w => Products.Code((string)w["ItemNumber"]) == Products.Code(itemNumber));
                return Results.Json(new JsonObject());
            });

            List<JsonObject> bagOf(HttpContext http) => bags.GetOrAdd(VisitorOf(http), _ => new List<JsonObject>());
            JsonObject answer(List<JsonObject> bag) { lock (bag) return new JsonObject { ["BasketItems"] = new JsonArray(bag.Select(l => (JsonNode)BasketItem(l)).ToArray()) }; }
            JsonObject count(List<JsonObject> bag) { lock (bag) return new JsonObject { ["Count"] = bag.Sum(l => (int)l["Quantity"]) }; }

            app.MapGet(order + "/Bag", (HttpContext http) => answer(bagOf(http)));
            app.MapGet(order + "/Bag/Count", (HttpContext http) => count(bagOf(http)));
            // ItemSize is the option number of the size.
            app.MapPost(order + "/Bag/AddItem", (HttpContext http, JsonObject request) =>
            {
                var (_, colourway) = SaleItem((string)request["ItemNumber"]);
                var size = Bag.SizeOf(colourway, (string)request["ItemSize"]);
                if (size == null || (int)size["stock"] == 0) return Results.BadRequest();
                var bag = bagOf(http);
                lock (bag)
                {
                    var same = bag.FirstOrDefault(l => Products.Code((string)l["ItemNumber"]) == Products.Code((string)request["ItemNumber"]) && (string)l["OptionNumber"] == (string)request["ItemSize"]);
                    if (same != null && (int)same["Quantity"] >= Math.Min((int)size["stock"], Bag.MaxLineQuantity)) return Results.BadRequest();
                    if (same != null) same["Quantity"] = (int)same["Quantity"] + 1;
                    else bag.Add(new JsonObject { ["ItemId"] = bag.Select(l => (int)l["ItemId"]).DefaultIfEmpty(0).Max() + 1, ["ItemNumber"] = (string)request["ItemNumber"], ["OptionNumber"] = (string)request["ItemSize"], ["Quantity"] = 1 });
                }
                return Results.Json(answer(bag));
            });
            // An update changes the line's size and quantity; a non-update takes the line out.
            app.MapPost(order + "/Bag/Update", (HttpContext http, JsonObject request) =>
            {
                var bag = bagOf(http);
                lock (bag)
                {
                    var line = bag.FirstOrDefault(l => ((int)l["ItemId"]).ToString() == (string)request["ItemId"]);
                    if (line == null) return Results.BadRequest();
                    int.TryParse((string)request["Quantity"], out var quantity);
                    if ((bool?)request["IsUpateRequest"] != true || quantity == 0)
                    {
                        bag.Remove(line);
                        return Results.Json(count(bag));
                    }
                    var size = Bag.SizeOf(SaleItem((string)line["ItemNumber"]).Colourway, (string)request["ItemSize"]);
                    if (size == null || quantity > Math.Min((int)size["stock"], Bag.MaxLineQuantity)) return Results.BadRequest();
                    line["OptionNumber"] = (string)request["ItemSize"];
                    line["Quantity"] = quantity;
                    return Results.Json(count(bag));
                }
            });
        }
    }
}
