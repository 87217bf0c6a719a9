// Stands in for the shop's HTTP API: a product's reviews (reviews/{itemNumber}?SortBy=FIELD:asc|desc
// &PageSize=N&PageNumber=N), from data/reviews.json, which keys them by the product's item number.
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace ApiServer
{
    public static class Reviews
    {
        /// <summary>The reviews of the product an item number (any colourway) belongs to; empty when it has none.</summary>
        static JsonArray Of(string itemNumber)
        {
            var (product, _) = Products.Find(itemNumber);
            return product == null ? new JsonArray() : (Data.Load("reviews")[(string)product["itemNumber"]] as JsonArray ?? new JsonArray());
        }

        /// <summary>The rating summary a search result carries (ItemRatings).</summary>
        public static JsonObject Summary(string itemNumber)
        {
            var reviews = Of(itemNumber);
            return new JsonObject
            {
                ["AverageOverallRating"] = reviews.Count == 0 ? "0" : reviews.Average(r => (int)r["rating"]).ToString("0.0", CultureInfo.InvariantCulture),
                ["TotalReviewCount"] = reviews.Count,
            };
        }

        public static void Map(RouteGroupBuilder catalogue)
        {
            // An unknown item answers 404; a known one with no reviews answers an empty page.
            catalogue.MapGet("/reviews/{itemNumber}", (string itemNumber, string sortBy, int? pageSize, int? pageNumber) =>
            {
                var (product, _) = Products.Find(itemNumber);
                if (product == null) return Results.NotFound();
                var reviews = Of(itemNumber).ToList();
                var sort = (sortBy ?? string.Empty).Split(':');
                Func<JsonNode, IComparable> key = sort[0].Equals("rating", StringComparison.OrdinalIgnoreCase)
                    ? r => (int)r["rating"]
                    : r => (string)r["date"];
                // Newest first unless ascending order is asked for.
                var ordered = sort.ElementAtOrDefault(1)?.Equals("asc", StringComparison.OrdinalIgnoreCase) == true
                    ? reviews.OrderBy(key) : reviews.OrderByDescending(key);
                int size = Math.Max(pageSize ?? 8, 1), page = Math.Max(pageNumber ?? 1, 1);
                return Results.Json(new JsonObject
                {
                    ["TotalResults"] = reviews.Count,
                    ["ReviewItem"] = new JsonObject
                    {
                        ["Name"] = (string)product["title"],
                        ["ItemNumber"] = (string)product["itemNumber"],
                        ["ReviewStatistics"] = new JsonObject
                        {
                            ["AverageOverallRating"] = reviews.Count == 0 ? null : (decimal)Math.Round(reviews.Average(r => (int)r["rating"]), 1),
                            ["TotalReviewCount"] = reviews.Count,
                            ["RatingDistribution"] = new JsonArray(Enumerable.Range(1, 5).Reverse().Select(v => (JsonNode)new JsonObject
                            {
                                ["RatingValue"] = v,
                                ["Count"] = reviews.Count(r => (int)r["rating"] == v),
                            }).ToArray()),
                        },
                    },
                    ["Results"] = new JsonArray(ordered.Skip((page - 1) * size).Take(size).Select(r => (JsonNode)new JsonObject
                    {
                        ["Review"] = new JsonObject { ["Title"] = (string)r["title"], ["Text"] = (string)r["text"], ["SubmissionTime"] = (string)r["date"], ["IsRecommended"] = (bool)r["recommended"] },
                        ["User"] = new JsonObject { ["Nickname"] = (string)r["nickname"], ["Location"] = (string)r["location"] },
                        ["Ratings"] = new JsonObject { ["Score"] = (int)r["rating"] },
                        ["ClientResponses"] = new JsonArray(),
                    }).ToArray()),
                });
            });
        }
    }
}
