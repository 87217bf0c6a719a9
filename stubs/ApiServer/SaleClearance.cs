// Stands in for the shop's HTTP API: the sale and clearance departments of the catalogue's
// navigation, for the countries whose content config names them (NextUkSaleUrlIdentifiers). Each
// lists a "Shop All" link to its storefront (the sale/setup or clearance/setup Search.cs answers)
// and, per department that has such items, a header whose link lists them all: its listing, marked
// keyword=* as the app looks for, ending in the department the storefront asks setup/ about.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace ApiServer
{
    public static class SaleClearance
    {
        static readonly string[] Scopes = { "sale", "clearance" };

        static IEnumerable<JsonNode> InScope(string scope) =>
            Products.All().Where(p => scope == "sale" ? Products.OnSale(p) : p["clearance"] != null);

        static JsonObject Header(string name) => new JsonObject { ["Name"] = name, ["DisplayName"] = name, ["NavType"] = "Header" };

        static JsonObject Link(string name, string apiUrl, string url) => new JsonObject
        {
            ["Name"] = name, ["DisplayName"] = name, ["NavType"] = "Link", ["ApiUrl"] = apiUrl, ["Url"] = url,
        };

        static JsonObject Department(HttpContext context, string scope)
        {
            var title = Navigation.Title(scope);
            var categories = new JsonArray { Header("Shop All " + title), Link("Shop All " + title, $"{Products.Base(context)}{scope}/setup", $"/shop/{scope}") };
            foreach (var department in InScope(scope).Select(p => (string)p["department"]).Distinct())
            {
                categories.Add(Header(Navigation.DepartmentName(department)));
                categories.Add(Link("All " + Navigation.DepartmentName(department), $"{Products.Base(context)}{scope}/category/{department}?keyword=*", $"/shop/{scope}-{department}"));
            }
            return new JsonObject
            {
                ["Name"] = title,
                ["DisplayName"] = title,
                ["DepartmentCode"] = scope,
                ["ApiUrl"] = Products.Base(context) + "navigation/" + scope,
                ["Url"] = "/" + scope,
                ["TextColor"] = "#000000",
                ["Categories"] = categories,
            };
        }

        /// <summary>The sale and clearance departments that have items, after the catalogue's own.</summary>
        public static IEnumerable<JsonNode> Departments(HttpContext context) =>
            Scopes.Where(s => InScope(s).Any()).Select(s => (JsonNode)Department(context, s));

        public static void Map(RouteGroupBuilder catalogue)
        {
            foreach (var scope in Scopes)
                catalogue.MapGet($"/navigation/{scope}", (HttpContext context) =>
                    Results.Json(new JsonObject { ["Navigation"] = new JsonObject { ["Departments"] = new JsonArray(Department(context, scope)) } }));
        }
    }
}
