// Stands in for the shop's HTTP API: the catalogue of data/products.json and the shapes the app's
// models read for it (a search result item, a product page's content, an item's size options).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public static class Products
    {
        /// <summary>Stock at or below this shows as low.</summary>
        const int LowStock = 3;

        public static List<JsonNode> All() => Data.Load("products").AsArray().ToList();

        /// <summary>The product (or gift card) and colourway of an item number, with or without its dash; (null, null) when unknown.</summary>
        public static (JsonNode Product, JsonNode Colourway) Find(string itemNumber)
        {
            var code = Code(itemNumber);
            foreach (var product in All().Concat(Data.Load("giftcards").AsArray()))
                foreach (var colourway in product["colourways"].AsArray())
                    if (Code((string)colourway["itemNumber"]) == code && code.Length > 0)
                        return (product, colourway);
            return (null, null);
        }

        public static string Code(string itemNumber) => (itemNumber ?? string.Empty).Replace("-", string.Empty).Trim().ToLowerInvariant();

        public static decimal Price(JsonNode product) => (decimal)product["price"];

        /// <summary>What the product costs now: its sale price where it has one.</summary>
        public static decimal Current(JsonNode product) => product["salePrice"] != null ? (decimal)product["salePrice"] : Price(product);

        public static bool OnSale(JsonNode product) => product["salePrice"] != null;

        public static string Text(decimal price) => price.ToString("0.00", CultureInfo.InvariantCulture);

        /// <summary>A price as the pages show it, in the currency of the request's country (e.g. £45.00).</summary>
        public static string Shown(HttpContext context, decimal price) =>
            (string)Config.Country(context.Request.RouteValues["country"] as string)?["Currency"]?["Symbol"] + Text(price);

        public static IEnumerable<JsonNode> Colourways(JsonNode product) => product["colourways"].AsArray();

        public static IEnumerable<JsonNode> Sizes(JsonNode colourway) => colourway["sizes"].AsArray();

        public static int Stock(JsonNode size) => (int)size["stock"];

        /// <summary>The catalogue's base path for the request's country and language.</summary>
        public static string Base(HttpContext context) =>
            $"{Server.Root(context)}/catalogue/v3/{context.Request.RouteValues["country"]}/{context.Request.RouteValues["language"]}/";

        public static string ImageBase(HttpContext context) => Server.Root(context) + "/cdn/images/";

        /// <summary>Its price history: the full price from when it was added, then the sale price from when the sale began.</summary>
        public static JsonArray PriceHistory(JsonNode product)
        {
            var history = new JsonArray { new JsonObject { ["Date"] = (string)product["dateAdded"], ["Price"] = Text(Price(product)) } };
            if (OnSale(product))
                history.Add(new JsonObject { ["Date"] = (string)product["saleSince"], ["Price"] = Text(Current(product)) });
            return history;
        }

        public static JsonObject StockOf(int stock) => stock <= 0
            ? new JsonObject { ["Status"] = "SoldOut", ["Text"] = "Sold Out" }
            : stock <= LowStock
                ? new JsonObject { ["Status"] = "LowStock", ["Text"] = $"Only {stock} left" }
                : new JsonObject { ["Status"] = "InStock", ["Text"] = "In Stock" };

        /// <summary>A colourway's sizes as ItemInfoOption: option number, name, price (an e-voucher value's own) and stock.</summary>
        public static JsonArray Options(JsonNode product, JsonNode colourway, HttpContext context = null) => new JsonArray(Sizes(colourway).Select(size => (JsonNode)new JsonObject
        {
            ["Name"] = (string)size["name"],
            ["OptionNumber"] = (string)size["optionNumber"],
            ["Price"] = Text((decimal?)size["price"] ?? Current(product)),
            ["FormattedPrice"] = context == null ? null : Shown(context, (decimal?)size["price"] ?? Current(product)),
            ["OriginalPrice"] = Text(Price(product)),
            ["Stock"] = (bool?)colourway["comingSoon"] == true ? new JsonObject { ["Status"] = "ComingSoon", ["Text"] = "Coming Soon" } : StockOf(Stock(size)),
            ["MarkdownType"] = OnSale(product) ? "Sale" : "None",
        }).ToArray());

        public static JsonObject OptionInfo(JsonNode product, JsonNode colourway, HttpContext context = null) => new JsonObject
        {
            ["ItemNumber"] = (string)colourway["itemNumber"],
            ["IsComingSoon"] = (bool?)colourway["comingSoon"] ?? false,
            ["Options"] = Options(product, colourway, context),
        };

        /// <summary>One product as a search result (SearchItem), its colourways as Colours; colourway picks the one shown first.</summary>
        public static JsonObject SearchItem(HttpContext context, JsonNode product, int position, JsonNode colourway = null)
        {
            colourway ??= Colourways(product).First();
            var item = ColourItem(context, product, colourway);
            item["SearchPosition"] = position.ToString(CultureInfo.InvariantCulture);
            item["Colours"] = new JsonArray(Colourways(product).Select(c => (JsonNode)ColourItem(context, product, c)).ToArray());
            return item;
        }

        static JsonObject ColourItem(HttpContext context, JsonNode product, JsonNode colourway)
        {
            var itemNumber = (string)colourway["itemNumber"];
            var ratings = Reviews.Summary(itemNumber);
            var item = new JsonObject
            {
                ["ItemNumber"] = itemNumber,
                ["Name"] = (string)product["title"],
                ["ProductName"] = (string)product["title"],
                ["Brand"] = (string)product["brand"],
                ["Department"] = (string)product["department"],
                ["Category"] = (string)product["category"],
                ["Colour"] = (string)colourway["colour"],
                ["Url"] = $"{Server.Root(context)}/style/{Code(itemNumber)}",
                ["ApiUrl"] = Base(context) + "item/" + itemNumber,
                ["SearchImage"] = (string)colourway["images"][0],
                ["SwatchImage"] = (string)colourway["images"][0],
                ["SearchDescription"] = (string)product["title"],
                ["Composition"] = (string)product["composition"],
                ["NewIn"] = IsNew(product) ? "true" : "false",
                ["Price"] = Text(Current(product)),
                ["MinPrice"] = Text(Current(product)),
                ["MarkdownType"] = OnSale(product) ? "Sale" : "None",
                ["IsDiscount"] = OnSale(product),
                ["IsPersonalised"] = product["personalisation"] != null,
                ["Ratings"] = ratings,
                ["ItemOptions"] = Options(product, colourway),
            };
            if (OnSale(product))
            {
                item["WasPrice"] = Text(Price(product));
                item["OriginalMinPrice"] = Text(Price(product));
                item["OriginalMaxPrice"] = Text(Price(product));
                item["History"] = new JsonObject { ["PriceHistory"] = PriceHistory(product) };
            }
            return item;
        }

        /// <summary>Added in the last 30 days before the newest product.</summary>
        public static bool IsNew(JsonNode product) =>
            DateTime.Parse((string)product["dateAdded"], CultureInfo.InvariantCulture) > All().Max(p => DateTime.Parse((string)p["dateAdded"], CultureInfo.InvariantCulture)).AddDays(-30);

        /// <summary>
        /// A product page (Content): its style with every colourway (CustomColor), the chosen
        /// colourway's sizes, its images, and the same shot down the Departments hierarchy the
        /// older page reads.
        /// </summary>
        public static JsonObject Content(HttpContext context, JsonNode product, JsonNode colourway)
        {
            var media = Media(context, colourway);
            var style = new JsonObject
            {
                ["StyleId"] = Code((string)product["itemNumber"]),
                ["Name"] = (string)product["title"],
                ["Brand"] = (string)product["brand"],
                ["Category"] = (string)product["category"],
                ["Department"] = Navigation.DepartmentName((string)product["department"]),
                ["Description"] = (string)product["description"],
                ["ShortDescription"] = (string)product["description"],
                ["Composition"] = (string)product["composition"],
                ["Price"] = Text(Current(product)),
                ["OriginalPrice"] = OnSale(product) ? Text(Price(product)) : null,
                ["IsDiscount"] = OnSale(product),
                ["Target"] = (string)colourway["itemNumber"],
                ["Colour"] = (string)colourway["colour"],
                ["Personalisation"] = product["personalisation"] != null ? "Y" : "N",
                ["DeliveryOptions"] = product["deliveryOptions"]?.DeepClone(),
                ["PriceHistory"] = PriceHistory(product),
                ["Media"] = media.DeepClone(),
                ["SubStyle"] = new JsonArray(new JsonObject
                {
                    ["Fit"] = "Standard",
                    ["PriceHistory"] = PriceHistory(product),
                    ["Colours"] = new JsonArray(Colourways(product).Select(c => (JsonNode)Colour(context, product, c)).ToArray()),
                }),
            };
            var shot = new JsonObject { ["Sequence"] = "1", ["Styles"] = new JsonArray(style.DeepClone()), ["Media"] = media.DeepClone() };
            return new JsonObject
            {
                ["ProductName"] = (string)product["title"],
                ["Media"] = media,
                ["Style"] = style,
                ["Shot"] = shot.DeepClone(),
                ["Colour"] = OptionInfo(product, colourway, context),
                ["Departments"] = new JsonArray(new JsonObject { ["Collections"] = new JsonArray(new JsonObject { ["Stories"] = new JsonArray(new JsonObject { ["Spreads"] = new JsonArray(new JsonObject { ["Shots"] = new JsonArray(shot) }) }) }) }),
            };
        }

        static JsonObject Colour(HttpContext context, JsonNode product, JsonNode colourway)
        {
            var images = colourway["images"].AsArray().Select(i => ImageBase(context) + (string)i).ToArray();
            return new JsonObject
            {
                ["ItemNumber"] = (string)colourway["itemNumber"],
                ["RawItemNumber"] = Code((string)colourway["itemNumber"]),
                ["Colour"] = (string)colourway["colour"],
                ["Brand"] = (string)product["brand"],
                ["SearchDescription"] = (string)product["title"],
                ["ImageUrl"] = images[0],
                ["SwatchImageUrl"] = images[0],
                ["AltImageImageURLs"] = new JsonArray(images.Select(i => (JsonNode)i).ToArray()),
                ["ApiUrl"] = $"/style/{Code((string)colourway["itemNumber"])}#{colourway["itemNumber"]}",
                ["WasPrice"] = OnSale(product) ? Shown(context, Price(product)) : null,
                ["IsDiscounted"] = OnSale(product),
                ["IsInStock"] = Sizes(colourway).Any(s => Stock(s) > 0),
                ["FormattedCost"] = Shown(context, Current(product)),
                ["Media"] = Media(context, colourway),
                ["PriceHistory"] = PriceHistory(product),
            };
        }

        static JsonObject Media(HttpContext context, JsonNode colourway) => new JsonObject
        {
            ["ImageBaseUrl"] = ImageBase(context),
            ["ValidImageTypes"] = new JsonArray("ShotView", "ShotZoom", "Item_Thumbnail"),
            ["MediaItems"] = new JsonArray(colourway["images"].AsArray().Select(i => (JsonNode)new JsonObject
            {
                ["FileName"] = (string)i,
                ["Name"] = ((string)i).Replace(".jpg", string.Empty),
                ["Type"] = "Image",
            }).ToArray()),
        };
    }
}
