// Stands in for the shop's HTTP API: the help topics, listed without their sections and one by one
// with them.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public static class Help
    {
        public static void MapHelp(this WebApplication app)
        {
            app.MapGet("/help/v2/{country}/{language}/topics", () =>
            {
                var topics = Data.Load("help").AsArray();
                foreach (var t in topics) t["Sections"] = new JsonArray();
                return new JsonObject { ["HelpTopics"] = topics };
            });
            app.MapGet("/help/v2/{country}/{language}/topics/{id}", (string id) =>
            {
                var topic = Data.Load("help").AsArray().FirstOrDefault(t => string.Equals((string)t["Id"], id, StringComparison.OrdinalIgnoreCase));
                return topic == null ? Results.NotFound() : Results.Json(new JsonObject { ["HelpTopic"] = topic.DeepClone() });
            });
        }
    }
}
