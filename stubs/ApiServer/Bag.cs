// Stands in for the shop's HTTP API: the shopping bag of a session (add, change size or quantity,
// remove, free gifts, personalised and gift card items, e-vouchers, collect-in-store items), its
// totals worked out again from the catalogue on every answer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public static class Bag
    {
        /// <summary>No line holds more than this many of an item.</summary>
        public const int MaxLineQuantity = 10;
        const double DeliveryCharge = 3.99;

        /// <summary>The size of a colourway that the option number names, or null.</summary>
        public static JsonNode SizeOf(JsonNode colourway, string optionNumber) =>
            colourway?["sizes"]?.AsArray().FirstOrDefault(s => (string)s["optionNumber"] == optionNumber);

        static string Money(decimal value) => value.ToString("0.00", CultureInfo.InvariantCulture);

        /// <summary>The country's currency (data/config.json).</summary>
        public static (string Code, string Symbol) Currency(string country)
        {
            var currency = Config.Country(country)?["Currency"];
            return ((string)currency?["Code"], (string)currency?["Symbol"]);
        }

        /// <summary>The bag as the order API answers it, with lines, stock and totals.</summary>
        public static JsonObject Of(ShopSession s)
        {
            lock (s)
            {
                var potential = Promotions.Apply(s);
                var currency = Currency(s.Country);
                var items = s.Lines.Select(l => View(l, currency.Symbol)).ToList();
                var payable = items.Where(i => !((bool)i["IsFreeGiftItem"] && (bool)i["Rejected"]));
                var goods = payable.Sum(i => double.Parse((string)i["Price"], CultureInfo.InvariantCulture) * (int)i["Quantity"]);
                var delivery = payable.Any(i => (bool)i["CanOrder"]) ? DeliveryCharge : 0;
                return new JsonObject
                {
                    ["Currency"] = currency.Code,
                    ["CurrencySymbol"] = currency.Symbol,
                    ["Items"] = new JsonArray(items.ToArray<JsonNode>()),
                    ["ItemCount"] = payable.Sum(i => (int)i["Quantity"]),
                    ["OrderGoodsValue"] = Math.Round(goods, 2),
                    ["DeliveryCharge"] = delivery,
                    ["DeliveryDescription"] = "Standard Delivery",
                    ["FinalOrderValue"] = Math.Round(goods + delivery, 2),
                    ["MultiBuyDiscount"] = 0,
                    ["IsShoppingBagFull"] = false,
                    ["Authenticated"] = s.AccountNumber != null,
                    ["PotentialFreeGiftPromotions"] = potential,
                    ["BagUpdateFailed"] = false,
                    ["BagUpdateStatusMessage"] = "",
                };
            }
        }

        /// <summary>One bag line: catalogue items take title, size, price and stock from the
        /// catalogue; personalised items, gift cards and e-vouchers keep what they were added with.</summary>
        static JsonObject View(JsonObject line, string symbol)
        {
            var item = (JsonObject)line.DeepClone();
            var (product, colourway) = Products.Find((string)line["ItemNumber"]);
            var size = Bag.SizeOf(colourway, (string)line["OptionNo"]);
            var stock = (int?)size?["stock"] ?? 0;
            if (product != null && line["Price"] == null)
            {
                var price = Products.Current(product);
                item["Description"] = (string)product["title"];
                item["ItemBrand"] = (string)product["brand"];
                item["Department"] = (string)product["department"];
                item["ItemCategory"] = (string)product["category"];
                item["SizeDescription"] = (string)size?["name"];
                item["Image"] = (string)colourway["images"]?[0];
                item["Price"] = Money(price);
                item["OriginalPrice"] = Money((decimal)product["price"]);
                item["IsSalePrice"] = product["salePrice"] != null;
                item["MaxQuantity"] = Math.Min(stock, MaxLineQuantity);
                item["CanUpdateQuantity"] = true;
                item["CanUpdateSize"] = colourway["sizes"].AsArray().Count > 1;
                item["CanSaveForLater"] = true;
            }
            else
            {
                // Made or sent to order: one at a time, never short of stock.
                item["OriginalPrice"] ??= item["Price"]?.DeepClone();
                item["MaxQuantity"] = 1;
                stock = int.MaxValue;
            }
            if ((bool?)line["IsFreeGiftItem"] == true)
            {
                item["Price"] = Money(0);
                item["MaxQuantity"] = 1;
                item["CanUpdateQuantity"] = false;
                item["CanSaveForLater"] = false;
            }
            var status = Products.StockOf(stock);
            item["StockStatus"] = (string)status["Status"];
            item["StockMessage"] = (string)status["Text"];
            item["CanOrder"] = stock > 0;
            item["PriceFormatted"] = symbol + (string)item["Price"];
            item["IsFreeGiftItem"] = (bool?)line["IsFreeGiftItem"] ?? false;
            item["Rejected"] = (bool?)line["Rejected"] ?? false;
            return item;
        }

        /// <summary>Why the item cannot go in the bag with this many, or null when it can.</summary>
        static string Refusal(string itemNumber, string optionNumber, int quantity)
        {
            var (product, colourway) = Products.Find(itemNumber);
            var size = Bag.SizeOf(colourway, optionNumber);
            if (product == null || size == null) return "Sorry, this item is not available.";
            var stock = (int)size["stock"];
            if (stock == 0) return "Sorry, this item is out of stock.";
            if (quantity < 1) return "Please choose a quantity.";
            if (quantity > Math.Min(stock, MaxLineQuantity)) return $"Sorry, you can only order {Math.Min(stock, MaxLineQuantity)} of this item.";
            return null;
        }

        /// <summary>The answer to a refused change: the bag as it stands, marked failed, with the reason.</summary>
        static IResult Refused(ShopSession s, string message, bool wrapped = true)
        {
            var bag = Of(s);
            bag["BagUpdateFailed"] = true;
            bag["BagUpdateStatusMessage"] = message;
            return Results.Json(wrapped ? new JsonObject { ["Bag"] = bag } : bag, statusCode: StatusCodes.Status412PreconditionFailed);
        }

        static IResult Answer(ShopSession s, bool wrapped = true) => Results.Json(wrapped ? new JsonObject { ["Bag"] = Of(s) } : Of(s));

        static JsonObject Line(ShopSession s, int lineId) => s.Lines.FirstOrDefault(l => (int)l["ItemID"] == lineId);

        /// <summary>Adds a catalogue item, onto the line of the same item and size when there is one.</summary>
        public static string Add(ShopSession s, string itemNumber, string optionNumber, int quantity, JsonObject extra = null)
        {
            lock (s)
            {
                var same = s.Lines.FirstOrDefault(l => l["Price"] == null && (bool?)l["IsFreeGiftItem"] != true && l["CistStoreId"] == null
                    && Products.Code((string)l["ItemNumber"]) == Products.Code(itemNumber) && (string)l["OptionNo"] == optionNumber);
                var refusal = Refusal(itemNumber, optionNumber, quantity + ((int?)same?["Quantity"] ?? 0));
                if (refusal != null) return refusal;
                if (same != null && extra == null)
                {
                    same["Quantity"] = (int)same["Quantity"] + quantity;
                    return null;
                }
                var line = extra ?? new JsonObject();
                line["ItemID"] = s.NextLineId++;
                line["ItemNumber"] = Products.Code((string)Products.Find(itemNumber).Colourway["itemNumber"]);
                line["OptionNo"] = optionNumber;
                line["Quantity"] = quantity;
                s.Lines.Add(line);
                return null;
            }
        }

        /// <summary>Adds a line the catalogue does not price (personalised item, gift card, e-voucher).</summary>
        static void AddPriced(ShopSession s, JsonObject line)
        {
            lock (s)
            {
                line["ItemID"] = s.NextLineId++;
                line["Quantity"] ??= 1;
                s.Lines.Add(line);
            }
        }

        public static void MapBag(this WebApplication app)
        {
            const string root = "/order/v2/{country}/{language}/{visitorId}/{sessionId}";
            Func<string, string, string, ShopSession> session = (country, visitorId, sessionId) => Shoppers.Get(visitorId, sessionId, country);

            app.MapGet(root + "/bag", (string country, string visitorId, string sessionId) => Answer(session(country, visitorId, sessionId)));

            app.MapPost(root + "/bag", (string country, string visitorId, string sessionId, JsonArray items) =>
            {
                var s = session(country, visitorId, sessionId);
                foreach (var i in items)
                {
                    var refusal = Add(s, (string)i["ItemNumber"], (string)i["OptionNumber"], Math.Max(1, (int?)i["Quantity"] ?? 1));
                    if (refusal != null) return Refused(s, refusal);
                }
                return Answer(s);
            });

            // A new size and/or quantity for a line; quantity 0 takes the line out.
            app.MapPost(root + "/bagp/{lineId:int}", (string country, string visitorId, string sessionId, int lineId, JsonObject update) =>
            {
                var s = session(country, visitorId, sessionId);
                lock (s)
                {
                    var line = Line(s, lineId);
                    if (line == null) return Refused(s, "This item is no longer in your bag.");
                    var option = (string)update["OptionNumber"] ?? (string)line["OptionNo"];
                    var quantity = (int?)update["Quantity"] ?? (int)line["Quantity"];
                    if (quantity == 0)
                    {
                        s.Lines.Remove(line);
                        return Answer(s);
                    }
                    if (line["Price"] != null && quantity != 1) return Refused(s, "Only one of this item can be ordered.");
                    var refusal = line["Price"] == null ? Refusal((string)line["ItemNumber"], option, quantity) : null;
                    if (refusal != null) return Refused(s, refusal);
                    line["OptionNo"] = option;
                    line["Quantity"] = quantity;
                    return Answer(s);
                }
            });

            app.MapDelete(root + "/bag/{lineId:int}", (string country, string visitorId, string sessionId, int lineId) => Remove(session(country, visitorId, sessionId), lineId, true));
            app.MapDelete(root + "/bag/removecustomitemfrombag/{lineId:int}", (string country, string visitorId, string sessionId, int lineId) => Remove(session(country, visitorId, sessionId), lineId, false));

            // A free gift the shopper turned down is taken again, or turned down.
            app.MapPost(root + "/bag/addgift/{lineId:int}", (string country, string visitorId, string sessionId, int lineId) => Gift(session(country, visitorId, sessionId), lineId, false));
            app.MapDelete(root + "/bag/removegift/{lineId:int}", (string country, string visitorId, string sessionId, int lineId) => Gift(session(country, visitorId, sessionId), lineId, true));

            // A personalised item: its text is checked against the item's rules.
            app.MapPost(root + "/AddCustomItem", (string country, string visitorId, string sessionId, JsonObject model) =>
            {
                var s = session(country, visitorId, sessionId);
                var (product, colourway) = Products.Find((string)model["ItemId"]);
                var fields = model["Summary"] as JsonArray ?? new JsonArray();
                var refusal = Personalisation.Check(product, fields.Select(f => (string)f["Value"]).ToList());
                if (refusal != null) return Refused(s, refusal, false);
                AddPriced(s, new JsonObject
                {
                    ["ItemNumber"] = (string)colourway?["itemNumber"] ?? (string)model["ItemId"],
                    ["OptionNo"] = (string)model["Option"],
                    ["Quantity"] = Math.Max(1, (int?)model["Qty"] ?? 1),
                    ["Price"] = Money(product != null ? Products.Current(product) : (decimal?)model["Price"] ?? 0),
                    ["Description"] = (string)product?["title"] ?? (string)model["ItemType"],
                    ["Image"] = (string)model["ImageUrl"],
                    ["CustomItemType"] = (string)model["ItemType"],
                    ["CustomItemReference"] = (string)model["PrintJobRef"],
                    ["CustomItemFields"] = fields.DeepClone(),
                    ["Personalisation"] = string.Join(" / ", fields.Select(f => (string)f["Value"])),
                });
                return Answer(s, false);
            });

            app.MapPost(root + "/AddGiftCardToBag", (string country, string visitorId, string sessionId, JsonObject model) =>
            {
                var s = session(country, visitorId, sessionId);
                var refusal = GiftCards.CheckAmount((string)model["ItemId"], (decimal?)model["Price"] ?? 0);
                if (refusal != null) return Refused(s, refusal, false);
                AddPriced(s, new JsonObject
                {
                    ["ItemNumber"] = (string)model["ItemId"],
                    ["OptionNo"] = (string)model["Option"],
                    ["Price"] = Money((decimal)model["Price"]),
                    ["Description"] = GiftCards.Title((string)model["ItemId"]),
                    ["Image"] = (string)model["ImageUrl"],
                    ["IsGiftCard"] = true,
                    ["CustomItemType"] = (string)model["ItemType"],
                    ["CustomItemFields"] = (model["Summary"] ?? new JsonArray()).DeepClone(),
                });
                return Answer(s, false);
            });

            app.MapPost(root + "/bag/addegiftvoucher", (string country, string visitorId, string sessionId, JsonObject voucher) =>
            {
                var s = session(country, visitorId, sessionId);
                var details = voucher["RecipientDetails"] as JsonObject;
                var (price, refusal) = GiftCards.CheckEvoucher((string)voucher["Id"], (string)voucher["OptionNumber"], details);
                if (refusal != null) return Refused(s, refusal);
                AddPriced(s, new JsonObject
                {
                    ["ItemNumber"] = (string)voucher["Id"],
                    ["OptionNo"] = (string)voucher["OptionNumber"],
                    ["Price"] = Money(price),
                    ["Description"] = GiftCards.Title((string)voucher["Id"]),
                    ["IsGiftCard"] = true,
                    ["CustomItemType"] = "EVoucher",
                    ["CustomItemFields"] = new JsonArray(details.Where(p => p.Value != null)
                        .Select(p => (JsonNode)new JsonObject { ["Field"] = p.Key, ["Value"] = p.Value.ToString() }).ToArray()),
                });
                return Answer(s);
            });

            // An item to collect from a store today: the store must have it in stock.
            app.MapPost(root + "/AddCistItem", (string country, string visitorId, string sessionId, JsonObject item) =>
            {
                var s = session(country, visitorId, sessionId);
                var store = Stores.StoresOf(country).FirstOrDefault(st => (string)st["BranchId"] == (string)item["CistStoreId"]);
                var quantity = Math.Max(1, (int?)item["Quantity"] ?? 1);
                string refusal;
                if (store == null) refusal = "Sorry, this store is not available for collection.";
                else if (CollectInStore.StockAt((string)store["BranchId"], (string)item["Id"], (string)item["Option"]) < quantity) refusal = $"Sorry, {(string)store["BranchName"]} does not have this item in stock today.";
                else refusal = Add(s, (string)item["Id"], (string)item["Option"], quantity, new JsonObject
                {
                    ["CistStoreId"] = (string)store["BranchId"],
                    ["CistStoreName"] = (string)store["BranchName"],
                    ["CistDate"] = DateTimeOffset.Now.Date.ToString("yyyy-MM-dd'T'00:00:00zzz"),
                });
                var bag = Of(s);
                bag["BagUpdateStatusMessage"] = refusal ?? "";
                return new JsonObject { ["SessionID"] = s.SessionId, ["VisitorID"] = s.VisitorId, ["Bag"] = bag };
            });

            // A configured item (sofa, bed, chair) with the choices it was configured with.
            app.MapPost(root + "/linkTobag", (HttpContext http, string country, string visitorId, string sessionId, JsonObject saved) =>
            {
                var s = session(country, visitorId, sessionId);
                var (price, title, refusal) = Configurator.PriceOf((string)saved["ItemNumber"], (string)saved["OptionCode"], (string)saved["LinkedItemNo"], (string)saved["LinkedOptionNo"]);
                if (refusal != null) return Refused(s, refusal);
                AddPriced(s, new JsonObject
                {
                    ["ItemNumber"] = (string)saved["ItemNumber"],
                    ["OptionNo"] = (string)saved["OptionCode"],
                    ["Price"] = Money(price),
                    ["Description"] = title,
                    ["Image"] = $"{Server.Root(http)}/cdn/SofaContent/{Products.Code((string)saved["ItemNumber"])}{Products.Code((string)saved["LinkedItemNo"])}.jpg",
                    ["LinkedItems"] = new JsonArray(new JsonObject { ["ItemNumber"] = (string)saved["LinkedItemNo"], ["OptionNo"] = (string)saved["LinkedOptionNo"], ["Quantity"] = 1 }),
                });
                return Answer(s);
            });
        }

        static IResult Remove(ShopSession s, int lineId, bool wrapped)
        {
            lock (s)
            {
                var line = Line(s, lineId);
                if (line == null || (bool?)line["IsFreeGiftItem"] == true) return Refused(s, "This item is no longer in your bag.", wrapped);
                s.Lines.Remove(line);
                return Answer(s, wrapped);
            }
        }

        static IResult Gift(ShopSession s, int lineId, bool rejected)
        {
            lock (s)
            {
                var line = Line(s, lineId);
                if (line == null || (bool?)line["IsFreeGiftItem"] != true) return Refused(s, "This gift is not available.", false);
                line["Rejected"] = rejected;
                return Answer(s, false);
            }
        }
    }

    /// <summary>Free gift offers (data/promotions.json): a bag that reaches the spend gets the gift
    /// as a line of its own, which the shopper may turn down; below the spend the offer is listed.</summary>
    static class Promotions
    {
        public static JsonArray Apply(ShopSession s)
        {
            var potential = new JsonArray();
            foreach (var promotion in Data.Load("promotions").AsArray())
            {
                var id = (string)promotion["Id"];
                var gift = s.Lines.FirstOrDefault(l => (string)l["PromotionId"] == id);
                var spend = s.Lines.Where(l => (bool?)l["IsFreeGiftItem"] != true).Sum(l =>
                    (l["Price"] != null ? decimal.Parse((string)l["Price"], CultureInfo.InvariantCulture) : Products.Current(Products.Find((string)l["ItemNumber"]).Product ?? new JsonObject { ["price"] = 0 })) * (int)l["Quantity"]);
                if (spend >= (decimal)promotion["SpendThreshold"])
                {
                    if (gift == null)
                        s.Lines.Add(new JsonObject
                        {
                            ["ItemID"] = s.NextLineId++, ["ItemNumber"] = (string)promotion["GiftItemNumber"], ["OptionNo"] = (string)promotion["GiftOptionNumber"],
                            ["Quantity"] = 1, ["IsFreeGiftItem"] = true, ["Rejected"] = false, ["PromotionId"] = id,
                        });
                }
                else
                {
                    if (gift != null) s.Lines.Remove(gift);
                    potential.Add(new JsonObject
                    {
                        ["ItemsNumberOption"] = new JsonArray((JsonNode)$"{promotion["GiftItemNumber"]}{promotion["GiftOptionNumber"]}"),
                        ["DisplayMessage"] = (string)promotion["DisplayMessage"],
                        ["PromotionUrl"] = (string)promotion["PromotionUrl"],
                    });
                }
            }
            return potential;
        }
    }
}
