// Stands in for the shop's HTTP API: finds a colourway and its sizes in the catalogue
// (data/products.json) by item number, with or without dashes, for the bag, favourites and stock.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace ApiServer
{
    public static class ItemLookup
    {
        public static string Plain(string itemNumber) => itemNumber?.Replace("-", "");

        /// <summary>The product and the colourway the item number names, or nulls.</summary>
        public static (JsonNode Product, JsonNode Colourway) Find(string itemNumber)
        {
            foreach (var product in Data.Load("products").AsArray())
                foreach (var colourway in product["colourways"].AsArray())
                    if (string.Equals(Plain((string)colourway["itemNumber"]), Plain(itemNumber), StringComparison.OrdinalIgnoreCase))
                        return (product, colourway);
            return (null, null);
        }

        public static JsonNode Size(JsonNode colourway, string optionNumber) =>
            colourway?["sizes"]?.AsArray().FirstOrDefault(s => (string)s["optionNumber"] == optionNumber);

        /// <summary>What the shopper pays: the sale price where there is one.</summary>
        public static decimal Price(JsonNode product) => (decimal)(product["salePrice"] ?? product["price"]);
    }
}
