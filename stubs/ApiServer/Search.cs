// Stands in for the shop's HTTP API: product listings and search suggestions.
//   search?Keyword=K[&Filters=F]              keyword search ("*" lists everything)
//   category/HANDLE[/F]                       a category listing; HANDLE is a department ("women"),
//                                             a department's category ("women-dresses"), "all", or
//                                             "brand-NAME"
//   sale/... and clearance/...                the same, over sale (or clearance) items only, and
//   sale/setup/[DEPARTMENT], clearance/setup/  their departments, categories, sizes and price bands
// F is the filters, "_"-joined NAME-VALUE segments: cat (department), sub (category), brand, colour,
// si or size, pb (price band "FROM-TO"), minprice and maxprice (in pence, as the app's price
// slider writes them) and isort (sort order). Pages hold 24 items; a later page adds "srt-OFFSET"
// ("/srt-24" after a category path, "_srt-24" at the end of the filters), as the app reads it.
// Every listing counts its facets over the items that match all the other facets' choices, and
// each option's ApiUrl is the listing with that option toggled.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace ApiServer
{
    public static class Search
    {
        const int PageSize = 24;

        static readonly (string Value, string Name)[] SortOrders =
        {
            ("score", "Relevance"), ("price low", "Price: Low to High"), ("price high", "Price: High to Low"), ("newin", "Newest"),
        };

        /// <summary>The price bands the sale and clearance filters offer (pb-FROM-TO).</summary>
        static readonly int[] Bands = { 0, 10, 20, 30, 50, 100 };

        /// <summary>One listing: what it lists (a keyword or a handle), within which items (sale, clearance or all), with its filters.</summary>
        class Listing
        {
            public string Scope = "";
            public string Keyword;
            public string Handle;
            /// <summary>The filters the handle stands for; they stay in the path and always apply.</summary>
            public List<(string Name, string Value)> Fixed = new List<(string, string)>();
            public List<(string Name, string Value)> Filters = new List<(string, string)>();
            public string Sort = "score";
            public int Start;

            public IEnumerable<string> Values(params string[] names) =>
                Filters.Where(f => names.Contains(f.Name)).Select(f => f.Value);
        }

        static string Canonical(string name) => name switch { "cat" => "department", "sub" => "category", "si" => "size", _ => name };

        static void AddSegments(Listing listing, IEnumerable<string> segments)
        {
            foreach (var segment in segments.Where(s => s.Length > 0))
            {
                var parts = segment.Split('-', 2);
                var name = Canonical(parts[0].ToLowerInvariant());
                var value = parts.Length > 1 ? Uri.UnescapeDataString(parts[1]).ToLowerInvariant() : "";
                if (name == "srt") int.TryParse(value, out listing.Start);
                else if (name == "isort") listing.Sort = value;
                else listing.Filters.Add((name, value));
            }
        }

        /// <summary>A category handle as filters: "women-dresses" is department women and category dresses.</summary>
        static bool AddHandle(Listing listing, string handle)
        {
            listing.Handle = handle;
            if (handle == "all") return true;
            if (handle.StartsWith("brand-")) { listing.Fixed.Add(("brand", Uri.UnescapeDataString(handle.Substring(6)))); return true; }
            var parts = handle.Split('-', 2);
            var products = Products.All();
            if (!products.Any(p => (string)p["department"] == parts[0])) return false;
            listing.Fixed.Add(("department", parts[0]));
            if (parts.Length == 1) return true;
            if (!products.Any(p => (string)p["department"] == parts[0] && (string)p["category"] == parts[1])) return false;
            listing.Fixed.Add(("category", parts[1]));
            return true;
        }

        static string Escape(string value) => Uri.EscapeDataString(value);

        /// <summary>The listing's address with these filters, sort order and first item.</summary>
        static string Url(HttpContext context, Listing listing, IEnumerable<(string Name, string Value)> filters, string sort, int start)
        {
            var segments = filters.Select(f => $"{f.Name}-{Escape(f.Value)}").ToList();
            if (sort != "score") segments.Add("isort-" + Escape(sort));
            var filterText = string.Join("_", segments);
            var scope = listing.Scope.Length > 0 ? listing.Scope + "/" : "";
            if (listing.Keyword != null)
            {
                var url = $"{Products.Base(context)}{scope}search?keyword={Escape(listing.Keyword)}";
                var paged = start > 0 ? (filterText.Length > 0 ? filterText + "_" : "") + "srt-" + start : filterText;
                return paged.Length > 0 ? url + "&filters=" + paged : url;
            }
            return $"{Products.Base(context)}{scope}category/{listing.Handle}"
                + (filterText.Length > 0 ? "/" + filterText : "")
                + (start > 0 ? "/srt-" + start : "");
        }

        static bool Matches(JsonNode product, string keyword)
        {
            if (keyword == "*") return true;
            var text = string.Join(" ", new[] { (string)product["title"], (string)product["brand"], (string)product["category"], Navigation.DepartmentName((string)product["department"]) }
                .Concat(Products.Colourways(product).SelectMany(c => new[] { (string)c["colour"], (string)c["itemNumber"], Products.Code((string)c["itemNumber"]) }))).ToLowerInvariant();
            return keyword.ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries).All(text.Contains);
        }

        static bool InScope(JsonNode product, string scope) =>
            scope == "sale" ? Products.OnSale(product) : scope == "clearance" ? product["clearance"] != null : true;

        /// <summary>Whether the product meets every filter except those of the facet left out.</summary>
        static bool Passes(JsonNode product, Listing listing, string except = null)
        {
            foreach (var group in listing.Fixed.GroupBy(f => f.Name).Concat(listing.Filters.GroupBy(f => f.Name).Where(g => g.Key != except)))
            {
                var values = group.Select(f => f.Value).ToList();
                var price = Products.Current(product);
                var pass = group.Key switch
                {
                    "department" => values.Contains(((string)product["department"]).ToLowerInvariant()),
                    "category" => values.Contains(((string)product["category"]).ToLowerInvariant()),
                    "brand" => values.Contains(((string)product["brand"]).ToLowerInvariant()),
                    "colour" => Products.Colourways(product).Any(c => values.Contains(((string)c["colour"]).ToLowerInvariant())),
                    "size" => Products.Colourways(product).SelectMany(Products.Sizes).Any(s => Products.Stock(s) > 0 && values.Contains(((string)s["name"]).ToLowerInvariant())),
                    "minprice" => except == "price" || values.All(v => price * 100 >= decimal.Parse(v, CultureInfo.InvariantCulture)),
                    "maxprice" => except == "price" || values.All(v => price * 100 <= decimal.Parse(v, CultureInfo.InvariantCulture)),
                    "pb" => values.Any(v => v.Split('-') is var b && price >= decimal.Parse(b[0], CultureInfo.InvariantCulture) && price < decimal.Parse(b[1], CultureInfo.InvariantCulture)),
                    _ => true,
                };
                if (!pass) return false;
            }
            return true;
        }

        static IEnumerable<JsonNode> Candidates(Listing listing) =>
            Products.All().Where(p => InScope(p, listing.Scope) && (listing.Keyword == null || Matches(p, listing.Keyword)));

        static IEnumerable<JsonNode> Sorted(IEnumerable<JsonNode> products, Listing listing) => listing.Sort switch
        {
            "price low" => products.OrderBy(Products.Current),
            "price high" => products.OrderByDescending(Products.Current),
            "newin" => products.OrderByDescending(p => (string)p["dateAdded"]),
            // Relevance: a keyword in the title first, then the catalogue's own order.
            _ => listing.Keyword == null ? products : products.OrderByDescending(p => ((string)p["title"]).Contains(listing.Keyword, StringComparison.OrdinalIgnoreCase)),
        };

        static JsonObject Facet(HttpContext context, Listing listing, string name, string displayName, IEnumerable<JsonNode> candidates, Func<JsonNode, IEnumerable<string>> valuesOf)
        {
            var selected = listing.Values(name).ToList();
            var counts = candidates.Where(p => Passes(p, listing, name))
                .SelectMany(p => valuesOf(p).Distinct(StringComparer.OrdinalIgnoreCase))
                .GroupBy(v => v, StringComparer.OrdinalIgnoreCase)
                // Numbers (sizes) in numeric order, the rest as they come.
                .OrderBy(g => decimal.TryParse(g.Key, NumberStyles.Number, CultureInfo.InvariantCulture, out var n) ? n : decimal.MaxValue)
                .ToDictionary(g => g.Key.ToLowerInvariant(), g => (Name: g.First(), Count: g.Count()));
            foreach (var value in selected.Where(v => !counts.ContainsKey(v))) counts[value] = (value, 0);
            return new JsonObject
            {
                ["Name"] = name,
                ["DisplayName"] = displayName,
                ["BaseUrl"] = "",
                ["FilterOptions"] = new JsonArray(counts.Select(c =>
                {
                    var isSelected = selected.Contains(c.Key);
                    var filters = isSelected ? listing.Filters.Where(f => f != (name, c.Key)) : listing.Filters.Append((name, c.Key));
                    return (JsonNode)new JsonObject
                    {
                        ["Name"] = c.Value.Name,
                        ["Value"] = c.Key,
                        ["Description"] = c.Value.Name,
                        ["Count"] = c.Value.Count.ToString(CultureInfo.InvariantCulture),
                        ["Selected"] = isSelected ? "true" : "false",
                        ["Disabled"] = c.Value.Count == 0 && !isSelected ? "true" : "false",
                        ["Url"] = "",
                        ["ApiUrl"] = Url(context, listing, filters, listing.Sort, 0),
                    };
                }).ToArray()),
            };
        }

        /// <summary>The price slider's bounds (min, max) and the range chosen (from, to), in pence.</summary>
        static JsonObject PriceFacet(Listing listing, IEnumerable<JsonNode> candidates)
        {
            var prices = candidates.Where(p => Passes(p, listing, "price")).Select(p => (int)(Products.Current(p) * 100)).ToList();
            if (prices.Count == 0) return null;
            int min = prices.Min(), max = prices.Max();
            var from = listing.Values("minprice").Select(int.Parse).DefaultIfEmpty(min).Max();
            var to = listing.Values("maxprice").Select(int.Parse).DefaultIfEmpty(max).Min();
            JsonNode Option(int pence, string value) => new JsonObject { ["Name"] = pence.ToString(CultureInfo.InvariantCulture), ["Value"] = value, ["Selected"] = listing.Values("minprice", "maxprice").Any() ? "true" : "false" };
            return new JsonObject
            {
                ["Name"] = "price",
                ["DisplayName"] = "Price",
                ["BaseUrl"] = "",
                ["FilterOptions"] = new JsonArray(Option(min, "min"), Option(max, "max"), Option(from, "from"), Option(to, "to")),
            };
        }

        static IResult Answer(HttpContext context, Listing listing)
        {
            var candidates = Candidates(listing).ToList();
            var matched = Sorted(candidates.Where(p => Passes(p, listing)), listing).ToList();
            var page = matched.Skip(listing.Start).Take(PageSize).ToList();
            var colours = listing.Values("colour").ToList();
            var items = new JsonArray(page.Select((p, i) => (JsonNode)Products.SearchItem(context, p, listing.Start + i + 1,
                Products.Colourways(p).FirstOrDefault(c => colours.Contains(((string)c["colour"]).ToLowerInvariant())))).ToArray());

            var facets = new JsonArray
            {
                Facet(context, listing, "department", "Department", candidates, p => new[] { Navigation.DepartmentName((string)p["department"]) }),
                Facet(context, listing, "category", "Category", candidates, p => new[] { Navigation.Title((string)p["category"]) }),
                Facet(context, listing, "brand", "Brand", candidates, p => new[] { (string)p["brand"] }),
                Facet(context, listing, "colour", "Colour", candidates, p => Products.Colourways(p).Select(c => (string)c["colour"])),
                Facet(context, listing, "size", "Size", candidates, p => Products.Colourways(p).SelectMany(Products.Sizes).Where(s => Products.Stock(s) > 0).Select(s => (string)s["name"])),
            };
            if (PriceFacet(listing, candidates) is { } price) facets.Add(price);

            var current = Url(context, listing, listing.Filters, listing.Sort, 0);
            var next = listing.Start + PageSize < matched.Count ? Url(context, listing, listing.Filters, listing.Sort, listing.Start + PageSize) : null;
            var cleared = Url(context, listing, Array.Empty<(string, string)>(), listing.Sort, 0);
            var title = listing.Keyword is { } keyword ? (keyword == "*" ? "All Products" : keyword) : (listing.Fixed.Where(f => f.Name == "category").Select(f => f.Value).Select(Navigation.Title).FirstOrDefault()
                ?? listing.Fixed.Where(f => f.Name == "brand").Select(f => Navigation.Title(f.Value)).FirstOrDefault()
                ?? listing.Fixed.Where(f => f.Name == "department").Select(f => Navigation.DepartmentName(f.Value)).FirstOrDefault() ?? "All Products");
            var type = (listing.Scope, listing.Keyword != null) switch
            {
                ("sale", true) => "SaleKeyword", ("sale", false) => "SaleCategory",
                ("clearance", true) => "ClearanceKeyword", ("clearance", false) => "ClearanceCategory",
                (_, true) => "Keyword", _ => "Category",
            };
            var imageBase = Products.ImageBase(context);
            return Results.Json(new JsonObject
            {
                ["SearchResponse"] = new JsonObject
                {
                    ["Search"] = new JsonObject
                    {
                        ["SearchResults"] = new JsonObject
                        {
                            ["Items"] = items,
                            ["BaseUrl"] = imageBase,
                            ["StudioShotBaseUrl"] = imageBase,
                            ["SearchImageBaseUrl"] = imageBase,
                            ["SearchImageHighResBaseUrl"] = imageBase,
                            ["SearchImageLowResBaseUrl"] = imageBase,
                            ["SwatchImageBaseUrl"] = imageBase,
                            ["SwatchImageHighResBaseUrl"] = imageBase,
                        },
                        ["SearchConfig"] = new JsonObject
                        {
                            ["SearchType"] = type,
                            ["SearchTerm"] = listing.Keyword ?? "",
                            ["PageIndex"] = (listing.Start / PageSize + 1).ToString(CultureInfo.InvariantCulture),
                            ["PageTotal"] = Math.Max(1, (matched.Count + PageSize - 1) / PageSize).ToString(CultureInfo.InvariantCulture),
                            ["TotalResults"] = matched.Count.ToString(CultureInfo.InvariantCulture),
                            ["CurrentPage"] = new JsonObject { ["ApiUrl"] = current, ["Url"] = current },
                            ["NextPage"] = next == null ? null : new JsonObject { ["ApiUrl"] = next, ["Url"] = next },
                            ["ClearedFiltersPage"] = new JsonObject { ["ApiUrl"] = cleared, ["Url"] = cleared },
                            ["SearchResultsSortBy"] = new JsonArray(SortOrders.Select(s => (JsonNode)new JsonObject
                            {
                                ["DisplayName"] = s.Name,
                                ["Value"] = s.Value,
                                ["ApiUrl"] = Url(context, listing, listing.Filters, s.Value, 0),
                                ["Selected"] = s.Value == listing.Sort ? "true" : "false",
                            }).ToArray()),
                        },
                        ["SearchFilter"] = facets,
                    },
                    ["Currency"] = Config.Country((string)context.Request.RouteValues["country"])["Currency"].DeepClone(),
                    ["SEO"] = new JsonObject { ["Canonical"] = current, ["FooterTitle"] = Navigation.Title(title) },
                },
            });
        }

        static IResult KeywordSearch(HttpContext context, string scope)
        {
            var keyword = (context.Request.Query["keyword"].ToString() ?? "").Trim();
            // An empty keyword is no search; the app then shows no results.
            if (keyword.Length == 0) return Results.BadRequest();
            var listing = new Listing { Scope = scope, Keyword = keyword };
            AddSegments(listing, context.Request.Query["filters"].ToString().Split('_'));
            return Answer(context, listing);
        }

        static IResult CategorySearch(HttpContext context, string scope, string rest)
        {
            var segments = (rest ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries).SelectMany(s => s.Split('_')).ToList();
            var listing = new Listing { Scope = scope };
            if (segments.Count == 0 || !AddHandle(listing, segments[0].ToLowerInvariant())) return Results.NotFound();
            AddSegments(listing, segments.Skip(1));
            return Answer(context, listing);
        }

        /// <summary>
        /// Sale or clearance setup: with no department, the departments that have such items (one
        /// department group, each as a category); with one, its categories, sizes (si) and price bands (pb).
        /// </summary>
        static IResult Setup(HttpContext context, string scope, string department)
        {
            var products = Products.All().Where(p => InScope(p, scope)).ToList();
            if (string.IsNullOrEmpty(department))
            {
                var departments = Data.Load("navigation").AsArray().Select(d => (string)d["code"]).Where(d => products.Any(p => (string)p["department"] == d));
                return Results.Json(new JsonObject
                {
                    ["Storefront"] = new JsonObject { ["StorefrontContent"] = new JsonArray(new JsonObject { ["Img"] = $"{Server.Root(context)}/cdn/storefronts/{scope}.jpg", ["ImgOrientation"] = "landscape" }) },
                    ["Departments"] = new JsonArray(new JsonObject
                    {
                        ["Name"] = Navigation.Title(scope),
                        ["Categories"] = new JsonArray(departments.Select(d => (JsonNode)new JsonObject
                        {
                            ["Name"] = d,
                            ["DisplayName"] = Navigation.DepartmentName(d),
                            ["ApiUrl"] = $"{Products.Base(context)}{scope}/setup/{d}",
                        }).ToArray()),
                    }),
                });
            }
            products = products.Where(p => string.Equals((string)p["department"], department, StringComparison.OrdinalIgnoreCase)).ToList();
            if (products.Count == 0) return Results.NotFound();
            JsonNode Option(string name, int count) => new JsonObject { ["Name"] = name, ["Value"] = name, ["Description"] = name, ["Count"] = count.ToString(CultureInfo.InvariantCulture), ["Selected"] = "false", ["Disabled"] = "false" };
            var sizes = products.SelectMany(p => Products.Colourways(p).SelectMany(Products.Sizes).Where(s => Products.Stock(s) > 0).Select(s => (string)s["name"]).Distinct().Select(s => (Size: s, Product: p)))
                .GroupBy(s => s.Size).OrderBy(g => decimal.TryParse(g.Key, NumberStyles.Number, CultureInfo.InvariantCulture, out var n) ? n : decimal.MaxValue)
                .Select(g => Option(g.Key, g.Count()));
            var bands = Bands.Zip(Bands.Skip(1)).Select(b => (Name: $"{b.First}-{b.Second}", Count: products.Count(p => Products.Current(p) >= b.First && Products.Current(p) < b.Second)))
                .Where(b => b.Count > 0).Select(b => Option(b.Name, b.Count));
            return Results.Json(new JsonObject
            {
                ["Departments"] = new JsonArray(new JsonObject
                {
                    ["Name"] = Navigation.DepartmentName(department.ToLowerInvariant()),
                    ["Categories"] = new JsonArray(new JsonObject
                    {
                        ["Name"] = department.ToLowerInvariant(),
                        ["DisplayName"] = Navigation.DepartmentName(department.ToLowerInvariant()),
                        ["SubCategories"] = new JsonArray(products.Select(p => (string)p["category"]).Distinct().Select(c => (JsonNode)new JsonObject
                        {
                            ["Name"] = c,
                            ["DisplayName"] = Navigation.Title(c),
                            ["ApiUrl"] = $"{Products.Base(context)}{scope}/category/{department.ToLowerInvariant()}-{c}",
                        }).ToArray()),
                        ["SearchFilter"] = new JsonArray(
                            new JsonObject { ["Name"] = "si", ["DisplayName"] = "Size", ["FilterOptions"] = new JsonArray(sizes.ToArray()) },
                            new JsonObject { ["Name"] = "pb", ["DisplayName"] = "Price", ["FilterOptions"] = new JsonArray(bands.ToArray()) }),
                    }),
                }),
            });
        }

        /// <summary>
        /// Suggestions for a typed word: the categories, brands and product titles that have a word
        /// starting with it, and up to four products matching it.
        /// </summary>
        static IResult Suggestions(HttpContext context, string word)
        {
            word = (word ?? "").Trim().ToLowerInvariant();
            var products = Products.All();
            bool StartsAWord(string text) => word.Length > 0 && Regex.IsMatch(text.ToLowerInvariant(), @"\b" + Regex.Escape(word));
            var terms = products.Select(p => ((string)p["category"]).ToLowerInvariant())
                .Concat(products.Select(p => ((string)p["brand"]).ToLowerInvariant()))
                .Concat(products.Select(p => ((string)p["title"]).ToLowerInvariant()))
                .Distinct().Where(StartsAWord).Take(8).ToList();
            var found = products.Where(p => StartsAWord((string)p["title"] + " " + (string)p["brand"] + " " + (string)p["category"])).ToList();
            return Results.Json(new JsonObject
            {
                ["response"] = new JsonObject
                {
                    ["q"] = word,
                    ["numfound"] = found.Count,
                    ["Suggestions"] = new JsonArray(terms.Select(t => (JsonNode)new JsonObject { ["q"] = t, ["dq"] = t }).ToArray()),
                    ["Products"] = new JsonArray(found.Take(4).Select(p => (JsonNode)new JsonObject
                    {
                        ["pid"] = (string)p["itemNumber"],
                        ["title"] = (string)p["title"],
                        ["price"] = (double)Products.Price(p),
                        ["sale_price"] = Products.OnSale(p) ? (double)Products.Current(p) : null,
                        ["thumb_image"] = Products.ImageBase(context) + (string)Products.Colourways(p).First()["images"][0],
                        ["Url"] = $"/style/{Products.Code((string)p["itemNumber"])}",
                        ["link"] = $"/style/{Products.Code((string)p["itemNumber"])}",
                    }).ToArray()),
                },
            });
        }

        public static void Map(WebApplication app, RouteGroupBuilder catalogue)
        {
            catalogue.MapGet("/search", (HttpContext context) => KeywordSearch(context, ""));
            catalogue.MapGet("/category/{**rest}", (HttpContext context, string rest) => CategorySearch(context, "", rest));
            foreach (var scope in new[] { "sale", "clearance" })
            {
                catalogue.MapGet($"/{scope}/search", (HttpContext context) => KeywordSearch(context, scope));
                catalogue.MapGet($"/{scope}/category/{{**rest}}", (HttpContext context, string rest) => CategorySearch(context, scope, rest));
                catalogue.MapGet($"/{scope}/setup/{{department?}}", (HttpContext context, string department) => Setup(context, scope, department));
            }

            // The suggest service the content config names for gb (BloomReachAutosuggestDomain), and
            // the search API's own autocomplete for the other countries.
            app.MapGet("/suggest", (HttpContext context, string q) => Suggestions(context, q));
            app.MapGet("/search/v2/{country}/{language}/autocomplete", (HttpContext context, string country, string word) =>
                Config.Country(country) == null ? Results.NotFound() : Suggestions(context, word));
        }
    }
}
