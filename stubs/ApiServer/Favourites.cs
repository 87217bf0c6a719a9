// Stands in for the shop's HTTP API: the visitor's favourites list (the shopping list API of the
// tracking service), the bag's saved-for-later items, and notify-me requests for sizes out of stock.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public static class Favourites
    {
        public const int MaximumLimit = 50;
        const int FavouritesListType = 1;
        static int ListIdOf(int listType) => 100 + listType;
        static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        /// <summary>A favourite as the list answers it, its details from the catalogue; an item
        /// gone from the catalogue keeps only its codes (and is dropped by a purge).</summary>
        static JsonObject View(JsonObject favourite, string symbol)
        {
            var item = new JsonObject { ["ListId"] = (int)favourite["ListId"], ["OptionCode"] = (string)favourite["OptionCode"] };
            var (product, colourway) = Products.Find((string)favourite["ItemNumber"]);
            if (product == null) return item;
            item["ItemNumber"] = (string)colourway["itemNumber"];
            item["ItemDescription"] = (string)product["title"];
            item["ProductName"] = (string)product["title"];
            item["Brand"] = (string)product["brand"];
            item["Department"] = (string)product["department"];
            item["ImageUrl"] = (string)colourway["images"]?[0];
            item["Price"] = $"{symbol}{Products.Current(product):0.00}";
            if (product["salePrice"] != null) item["OriginalPrice"] = $"{symbol}{(decimal)product["price"]:0.00}";
            item["OptionName"] = (string)Bag.SizeOf(colourway, (string)favourite["OptionCode"])?["name"];
            return item;
        }

        static JsonObject Result(Visitor v, string country)
        {
            lock (v)
                return new JsonObject
                {
                    ["MaximumLimit"] = MaximumLimit,
                    ["ShoppingListItems"] = new JsonArray(v.Favourites.Select(f => (JsonNode)View(f, Bag.Currency(country).Symbol)).ToArray()),
                    ["ShoppingLists"] = new JsonArray(new JsonObject { ["ListId"] = ListIdOf(FavouritesListType), ["ListType"] = FavouritesListType, ["ItemCount"] = v.Favourites.Count }),
                };
        }

        public static void MapFavourites(this WebApplication app)
        {
            const string root = "/tracking/v2/{country}/{language}";
            app.MapGet(root + "/customer/lists/{visitorId}", (string country, string visitorId) => Result(Shoppers.VisitorOf(visitorId), country));
            app.MapGet(root + "/customer/lists/metadata/lists/{visitorId}", (string visitorId) =>
            {
                var v = Shoppers.VisitorOf(visitorId);
                lock (v) return new JsonArray(new JsonObject { ["ListId"] = ListIdOf(FavouritesListType), ["ListType"] = FavouritesListType, ["ItemCount"] = v.Favourites.Count });
            });

            // An item already in the list, one the catalogue doesn't have, or one over the limit is refused.
            app.MapPost(root + "/customer/lists/{listType:int}/{listId:int}/itemMin/{visitorId}", (int listType, string visitorId, JsonObject item) =>
            {
                var v = Shoppers.VisitorOf(visitorId);
                var itemNumber = (string)item["ItemNumber"];
                var option = (string)item["OptionCode"];
                lock (v)
                {
                    if (Products.Find(itemNumber).Product == null) return Results.BadRequest();
                    if (v.Favourites.Count >= MaximumLimit) return Results.Conflict();
                    if (v.Favourites.Any(f => Products.Code((string)f["ItemNumber"]) == Products.Code(itemNumber) && (string)f["OptionCode"] == option)) return Results.Conflict();
                    v.Favourites.Add(new JsonObject { ["ListId"] = ListIdOf(listType), ["ItemNumber"] = itemNumber, ["OptionCode"] = option });
                    return Results.Json(new JsonObject());
                }
            });
            app.MapDelete(root + "/customer/lists/{listType:int}/{listId:int}/itemMin/{visitorId}/{itemNumber}/{optionCode}", (string visitorId, string itemNumber, string optionCode) =>
            {
                var v = Shoppers.VisitorOf(visitorId);
                lock (v)
                {
                    var removed = v.Favourites.RemoveAll(f => Products.Code((string)f["ItemNumber"]) == Products.Code(itemNumber) && (string)f["OptionCode"] == optionCode);
                    return removed == 0 ? Results.Conflict() : Results.Json(new JsonObject());
                }
            });
            app.MapDelete(root + "/customer/lists/{listType:int}/{listId:int}/purge/{visitorId}", (string country, string visitorId) =>
            {
                var v = Shoppers.VisitorOf(visitorId);
                lock (v) v.Favourites.RemoveAll(f => Products.Find((string)f["ItemNumber"]).Product == null);
                return Result(v, country);
            });

            // Saved for later, kept under the visitor's id (the RPId of the application cookies).
            app.MapGet(root + "/{rpId}/getSavedItems", (string rpId) =>
            {
                var v = Shoppers.VisitorOf(rpId);
                lock (v) return new JsonArray(v.SavedItems.Select(i => i.DeepClone()).ToArray());
            });
            app.MapPost(root + "/{rpId}/upsertItemEntry", (string rpId, JsonObject item) =>
            {
                var v = Shoppers.VisitorOf(rpId);
                lock (v)
                {
                    var same = v.SavedItems.FirstOrDefault(i => Products.Code((string)i["ItemNumber"]) == Products.Code((string)item["ItemNumber"]) && (string)i["OptionCode"] == (string)item["OptionCode"]);
                    if (same != null) v.SavedItems.Remove(same);
                    item["ItemId"] = (int?)same?["ItemId"] ?? v.NextSavedId++;
                    v.SavedItems.Add(item);
                    return Results.Json("OK");
                }
            });
            app.MapPut(root + "/{rpId}/removeItemEntry", (string rpId, int[] items) =>
            {
                var v = Shoppers.VisitorOf(rpId);
                lock (v) v.SavedItems.RemoveAll(i => items.Contains((int)i["ItemId"]));
                return Results.Json("OK");
            });

            // Notify me: only for a size of a known item that is out of stock (the product page names
            // the item alone: one of its sizes), with a valid email. What is recorded is printed.
            app.MapPost(root + "/{visitorId}/{sessionId}/addNotification", (string visitorId, JsonObject request) =>
            {
                var colourway = Products.Find((string)request["ItemNumber"]).Colourway;
                var size = request["OptionNumber"] == null ? colourway?["sizes"].AsArray().FirstOrDefault(z => (int)z["stock"] <= 0) : Bag.SizeOf(colourway, (string)request["OptionNumber"]);
                if (size == null || (int)size["stock"] > 0 || !EmailPattern.IsMatch((string)request["EmailAddress"] ?? "")) return Results.BadRequest();
                Console.Error.WriteLine($"[api] notify {request["EmailAddress"]} when {request["ItemNumber"]} is in stock");
                var v = Shoppers.VisitorOf(visitorId);
                lock (v)
                {
                    v.Notifications.RemoveAll(n => Products.Code((string)n["ItemNumber"]) == Products.Code((string)request["ItemNumber"]) && (string)n["OptionNumber"] == (string)request["OptionNumber"]);
                    v.Notifications.Add(request);
                }
                return Results.Json("OK");
            });
            // The email of the customer signed in on the session's web pages (SignIn.cs), else the one the visitor last asked to be notified at.
            app.MapGet(root + "/{visitorId}/{sessionId}/notificationdetails", (string visitorId, string sessionId) =>
            {
                if (Accounts.Find(Shoppers.Get(visitorId, sessionId).AccountNumber) is JsonNode account) return Results.Json((string)account["Username"]);
                var v = Shoppers.VisitorOf(visitorId);
                lock (v) return Results.Json((string)v.Notifications.LastOrDefault()?["EmailAddress"] ?? "");
            });
        }
    }
}
