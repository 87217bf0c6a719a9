// Stands in for the shop's HTTP API: the order API's shopping session (Order/v2/{country}/{language}/{visitorId}
// ?NextSessionId=...) and the tracking API's cookies for it, kept in memory while the server runs.
using System;
using System.Collections.Concurrent;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public static class Session
    {
        /// <summary>Session id to visitor id, for every session this server has opened.</summary>
        static readonly ConcurrentDictionary<string, string> sessions = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The bag a session answer carries; the bag area sets it (session id to the bag's JSON).</summary>
        public static Func<string, JsonNode> BagOf = sessionId => null;

        /// <summary>Whether the session was opened here for that visitor.</summary>
        public static bool Exists(string visitorId, string sessionId) =>
            sessionId != null && sessions.TryGetValue(sessionId, out var visitor) && string.Equals(visitor, visitorId, StringComparison.OrdinalIgnoreCase);

        public static void Map(WebApplication app)
        {
            // A known visitor keeps a session it still has; anyone else gets a new visitor or session id.
            app.MapGet("/order/v2/{country}/{language}/{visitorId?}", (string country, string visitorId, string nextSessionId) =>
            {
                if (Config.Country(country) == null) return Results.NotFound();
                if (string.IsNullOrEmpty(visitorId)) visitorId = Guid.NewGuid().ToString("N");
                if (!Exists(visitorId, nextSessionId))
                {
                    nextSessionId = Guid.NewGuid().ToString("N");
                    sessions[nextSessionId] = visitorId;
                }
                return Results.Json(new JsonObject { ["VisitorId"] = visitorId, ["SessionId"] = nextSessionId, ["Bag"] = BagOf(nextSessionId) });
            });

            // The cookies name the customer signed in on the session's web pages (SignIn.cs), if any, and no audience segment.
            app.MapGet("/tracking/v2/{country}/{language}/{visitorId}/{sessionId}/getapplicationcookies", (string visitorId, string sessionId) =>
            {
                if (!Exists(visitorId, sessionId)) return Results.NotFound();
                var account = Accounts.Find(Shoppers.Get(visitorId, sessionId).AccountNumber);
                return Results.Json(new { FirstName = account == null ? null : SignIn.FirstName(account), ManualAudienceSegment = "", NPUI = true, PreviousShoppingBagId = "", RebuildShoppingBag = false, RPId = (string)account?["AccountNumber"] ?? "" });
            });
        }
    }
}
