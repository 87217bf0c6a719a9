// Stands in for the shop's HTTP API: the CMS pages of data/cms.json (the home page "root" and the
// department storefronts), as JSON items for the app's own views (view=json) and as HTML for its
// web views (view=webview), under {CmsEnvironmentBaseUrl}{CmsUrlRelativePath}/params;view=...;pageId=...;
// the catalogue's content/GetCMSHtml?pageId=, and the image-map storefronts of content/CmsHomePage
// (the home page) and content/{pageId} (a department's landing page).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace ApiServer
{
    public static class Cms
    {
        /// <summary>The page, with "{root}" made this server's address; null when there is none of that id.</summary>
        static JsonNode Page(HttpContext context, string pageId)
        {
            var page = pageId == null ? null : Data.Load("cms")[pageId.Trim('/').ToLowerInvariant()];
            return page == null ? null : JsonNode.Parse(page.ToJsonString().Replace("{root}", Server.Root(context)));
        }

        /// <summary>The page as a web page: its title, each teaser as a link to its target, each add-to-bag item as a button posting the page's add-to-bag message.</summary>
        static string Html(JsonNode page)
        {
            var html = new StringBuilder($"<html><head><title>{WebUtility.HtmlEncode((string)page["title"])}</title></head><body>");
            void Write(JsonNode item)
            {
                if ((string)item["type"] == "teaser")
                    html.Append($"<a href=\"{WebUtility.HtmlEncode((string)item["target"])}\">{WebUtility.HtmlEncode((string)item["teaserTitle"])}</a>");
                if ((string)item["type"] == "addToBag")
                    html.Append($"<button onclick='window.postMessage({WebUtility.HtmlEncode(new JsonObject { ["id"] = "addToBag", ["productID"] = (string)item["productID"], ["option"] = (string)item["option"], ["quantity"] = 1 }.ToJsonString())}, \"*\")'>{WebUtility.HtmlEncode((string)item["label"])}</button>");
                foreach (var child in item["items"]?.AsArray() ?? new JsonArray())
                    Write(child);
            }
            foreach (var item in page["items"].AsArray())
                Write(item);
            return html.Append("</body></html>").ToString();
        }

        /// <summary>
        /// The page as one storefront image per orientation, each teaser a band of the image map
        /// (1080 wide, 300 high a band) linking to its target; the API address of a category or
        /// product target goes with it.
        /// </summary>
        static JsonObject Storefront(HttpContext context, string pageId, JsonNode page)
        {
            var teasers = new List<JsonNode>();
            void Collect(JsonNode item)
            {
                if ((string)item["type"] == "teaser") teasers.Add(item);
                foreach (var child in item["items"]?.AsArray() ?? new JsonArray()) Collect(child);
            }
            foreach (var item in page["items"].AsArray()) Collect(item);
            JsonNode Image(string orientation) => new JsonObject
            {
                ["Img"] = $"{Server.Root(context)}/cdn/storefronts/{pageId}-{orientation}.jpg",
                ["ImgOrientation"] = orientation,
                ["ImageSizes"] = new JsonArray("1080"),
                ["Map"] = new JsonArray(teasers.Select((t, i) =>
                {
                    var target = (string)t["target"];
                    var api = target.StartsWith("/shop/") ? Products.Base(context) + "category/" + target.Substring(6)
                        : target.StartsWith("/style/") ? Products.Base(context) + "item/" + target.Substring(7) : null;
                    return (JsonNode)new JsonObject { ["Shape"] = "rect", ["Coords"] = $"0,{i * 300},1080,{(i + 1) * 300}", ["Url"] = target, ["ApiUrl"] = api, ["Alt"] = (string)t["teaserTitle"] };
                }).ToArray()),
            };
            return new JsonObject { ["Content"] = new JsonObject { ["Storefront"] = new JsonObject { ["StorefrontContent"] = new JsonArray(Image("portrait"), Image("landscape")) } } };
        }

        public static void Map(WebApplication app, RouteGroupBuilder catalogue)
        {
            app.MapMethods("/cms/service/fragment/next/{**parameters}", new[] { "GET", "HEAD" }, (HttpContext context) =>
            {
                var parameters = WebUtility.UrlDecode(context.Request.Path.Value);
                var page = Page(context, Regex.Match(parameters, "pageid=([^;]+)", RegexOptions.IgnoreCase).Groups[1].Value);
                if (page == null) return Results.NotFound();
                context.Response.GetTypedHeaders().LastModified = DateTimeOffset.Parse((string)page["lastModified"]);
                return parameters.Contains("view=json", StringComparison.OrdinalIgnoreCase)
                    ? Results.Text(new JsonObject { ["items"] = page["items"].DeepClone() }.ToJsonString(), "application/json")
                    : Results.Content(Html(page), "text/html");
            });

            catalogue.MapGet("/content/getcmshtml", (HttpContext context, string pageId) =>
                Page(context, pageId) is { } page ? Results.Content(Html(page), "text/html") : Results.NotFound());

            catalogue.MapGet("/content/cmshomepage", (HttpContext context) => Results.Json(Storefront(context, "root", Page(context, "root"))));
            catalogue.MapGet("/content/{pageId}", (HttpContext context, string pageId) =>
                Page(context, pageId) is { } page ? Results.Json(Storefront(context, pageId, page)) : Results.NotFound());
        }
    }
}
