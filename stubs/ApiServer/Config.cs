// Stands in for the shop's HTTP API: the application and content configuration the app loads at
// its start (CatalogueConfig/ApplicationConfig and CatalogueConfig/ContentConfig), per country,
// from data/config.json. "{root}" in a value becomes this server's own address.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace ApiServer
{
    public static class Config
    {
        /// <summary>The country's entry (name, languages, currency), or null when the shop does not serve it.</summary>
        public static JsonNode Country(string code) =>
            code == null ? null : Data.Load("config")["countries"][code.ToLowerInvariant()];

        public static void Map(WebApplication app, RouteGroupBuilder catalogue)
        {
            catalogue.MapGet("/catalogueconfig/applicationconfig", (HttpContext context, string country) =>
            {
                var config = WithRoot(Data.Load("config")["application"], context);
                config["IsInternational"] = Country(country)["IsInternational"].GetValue<bool>();
                return Results.Text(config.ToJsonString(), "application/json");
            });

            catalogue.MapGet("/catalogueconfig/contentconfig", (HttpContext context, string country) =>
            {
                var config = WithRoot(Data.Load("config")["content"], context);
                config["Currency"] = Country(country)["Currency"].DeepClone();
                return Results.Text(config.ToJsonString(), "application/json");
            });
        }

        static JsonNode WithRoot(JsonNode node, HttpContext context) =>
            JsonNode.Parse(node.ToJsonString().Replace("{root}", Server.Root(context)));
    }
}
