// Stands in for the shop's help centre, the site the app's help page shows at the address its
// setting pref_zendeskbaseapiurl names (here /zendesk): the home lists the help topics of
// data/help.json, each topic's page its sections; every page ends with the links back to the shop
// (customer service's phone, the shop's home) that the application config gives.
using System;
using System.Linq;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public static class HelpCentre
    {
        public static void MapHelpCentre(this WebApplication app)
        {
            app.MapGet("/zendesk", (HttpContext http) => Page(http, "Help centre", "<h1>How can we help?</h1><ul>"
                + string.Concat(Data.Load("help").AsArray().Select(t => $"<li><a href=\"/zendesk/topics/{Uri.EscapeDataString((string)t["Id"])}\">{WebUtility.HtmlEncode((string)t["Name"])}</a></li>"))
                + "</ul>"));
            app.MapGet("/zendesk/topics/{id}", (HttpContext http, string id) =>
            {
                var topic = Data.Load("help").AsArray().FirstOrDefault(t => string.Equals((string)t["Id"], id, StringComparison.OrdinalIgnoreCase));
                if (topic == null) return Results.NotFound();
                var sections = topic["Sections"].AsArray().Select((s, i) => (Anchor: "section-" + (i + 1), Title: WebUtility.HtmlEncode((string)s["Title"]), Html: (string)s["HtmlContent"])).ToList();
                // The topic's sections are listed at its top, each leading to its part of the page.
                return Page(http, (string)topic["Name"], $"<a href=\"/zendesk\">Help centre</a><h1>{WebUtility.HtmlEncode((string)topic["Name"])}</h1><ul>"
                    + string.Concat(sections.Select(s => $"<li><a href=\"#{s.Anchor}\">{s.Title}</a></li>")) + "</ul>"
                    + string.Concat(sections.Select(s => $"<section id=\"{s.Anchor}\"><h2>{s.Title}</h2>{s.Html}</section>")));
            });
        }

        static IResult Page(HttpContext http, string title, string body)
        {
            var application = Data.Load("config")["application"];
            var tel = (string)application["CustomerServiceTel"];
            var shop = ((string)application["WebRootUrl"]).Replace("{root}", Server.Root(http));
            return Server.Page(title, body + $"<footer><a href=\"tel:{tel}\">Call us on {tel}</a> <a href=\"{shop}\">Continue shopping</a></footer>");
        }
    }
}
