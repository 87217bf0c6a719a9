// Stands in for the shop's HTTP API: the catalogue's navigation. The departments come from
// data/navigation.json; each department's categories and brands are those of its products. A
// department lists a "Shop by Category" header with a link per category and a "Shop by Brand"
// header with a link per brand; each link's ApiUrl is the category listing Search.cs answers.
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace ApiServer
{
    public static class Navigation
    {
        /// <summary>The display name of a department code ("women" gives "Women"); the code itself when unknown.</summary>
        public static string DepartmentName(string code) =>
            (string)Data.Load("navigation").AsArray().FirstOrDefault(d => (string)d["code"] == code)?["name"] ?? code;

        public static string Title(string text) => CultureInfo.InvariantCulture.TextInfo.ToTitleCase(text ?? string.Empty);

        static JsonObject Department(HttpContext context, JsonNode department)
        {
            var code = (string)department["code"];
            var products = Products.All().Where(p => (string)p["department"] == code).ToList();
            var categories = new JsonArray { Header("Shop by Category") };
            foreach (var category in products.Select(p => (string)p["category"]).Distinct())
                categories.Add(Link(context, Title(category), $"{code}-{category}"));
            categories.Add(Header("Shop by Brand"));
            foreach (var brand in products.Select(p => (string)p["brand"]).Distinct().OrderBy(b => b))
                categories.Add(Link(context, brand, $"{code}/brand-{brand.ToLowerInvariant()}"));
            return new JsonObject
            {
                ["Name"] = (string)department["name"],
                ["DisplayName"] = (string)department["name"],
                ["DepartmentCode"] = code,
                ["ApiUrl"] = Products.Base(context) + "navigation/" + code,
                ["Url"] = "/" + code,
                ["TextColor"] = (string)department["textColor"],
                ["DepartmentImage"] = (string)department["image"],
                ["BaseDepartmentImageUrl"] = Server.Root(context) + "/cdn/departments/",
                ["IsNewInEnabled"] = true,
                ["NavHeaderInfo"] = new JsonObject { ["NewInLink"] = $"category/{code}/isort-newin", ["NewInTitle"] = "New In" },
                ["Categories"] = categories,
            };
        }

        static JsonObject Header(string name) => new JsonObject { ["Name"] = name, ["DisplayName"] = name, ["NavType"] = "Header" };

        /// <summary>A link to a category listing: handle is what follows /shop/ on the web site and category/ in the API.</summary>
        static JsonObject Link(HttpContext context, string name, string handle) => new JsonObject
        {
            ["Name"] = name,
            ["DisplayName"] = name,
            ["NavType"] = "Link",
            ["ApiUrl"] = Products.Base(context) + "category/" + handle,
            ["Url"] = "/shop/" + handle,
            ["CanonicalUrl"] = handle,
        };

        public static void Map(RouteGroupBuilder catalogue)
        {
            catalogue.MapGet("/navigation", (HttpContext context) => Results.Json(new JsonObject
            {
                ["Navigation"] = new JsonObject { ["Departments"] = new JsonArray(Data.Load("navigation").AsArray().Select(d => (JsonNode)Department(context, d)).Concat(SaleClearance.Departments(context)).ToArray()) },
            }));

            // A department's own navigation (its ApiUrl); an unknown department answers 404.
            catalogue.MapGet("/navigation/{department}", (HttpContext context, string department) =>
            {
                var found = Data.Load("navigation").AsArray().FirstOrDefault(d => string.Equals((string)d["code"], department, StringComparison.OrdinalIgnoreCase));
                return found == null
                    ? Results.NotFound()
                    : Results.Json(new JsonObject { ["Navigation"] = new JsonObject { ["Departments"] = new JsonArray(Department(context, found)) } });
            });
        }
    }
}
