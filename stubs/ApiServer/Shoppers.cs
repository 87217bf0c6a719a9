// Stands in for the shop's HTTP API: what the order API keeps for a shopping session (its bag
// lines, promo code, signed-in account) and for a visitor, merging bags, and the hand-over of a
// session to the checkout and account web pages.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>One shopping session: its bag lines and promo code.</summary>
    public class ShopSession
    {
        public string VisitorId;
        public string SessionId;
        public string Country = "gb";
        public List<JsonObject> Lines = new List<JsonObject>();
        public int NextLineId = 1;
        public string PromoCode;
        /// <summary>The account signed in on this session's web pages, if any.</summary>
        public string AccountNumber;
    }

    /// <summary>What is kept per visitor across sessions: favourites, saved items, notify-me requests, wish list.</summary>
    public class Visitor
    {
        public List<JsonObject> Favourites = new List<JsonObject>();
        public List<JsonObject> SavedItems = new List<JsonObject>();
        public int NextSavedId = 1;
        public List<JsonObject> Notifications = new List<JsonObject>();
        public List<JsonObject> WishList = new List<JsonObject>();
    }

    public static class Shoppers
    {
        static readonly ConcurrentDictionary<string, ShopSession> sessions = new ConcurrentDictionary<string, ShopSession>(StringComparer.OrdinalIgnoreCase);
        static readonly ConcurrentDictionary<string, Visitor> visitors = new ConcurrentDictionary<string, Visitor>(StringComparer.OrdinalIgnoreCase);

        static readonly ConcurrentDictionary<string, bool> newsletter = new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        public static Visitor VisitorOf(string visitorId) => visitors.GetOrAdd(visitorId ?? "", _ => new Visitor());

        /// <summary>The session the ids name (one the server never gave out is started afresh
        /// under them), in the country of the request when one is given.</summary>
        public static ShopSession Get(string visitorId, string sessionId, string country = null)
        {
            var s = sessions.GetOrAdd(sessionId, id => new ShopSession { VisitorId = visitorId, SessionId = id });
            s.VisitorId ??= visitorId;
            if (country != null) s.Country = country;
            return s;
        }

        public static void MapShoppers(this WebApplication app)
        {
            const string root = "/order/v2/{country}/{language}";
            // The session answer (Session.cs) carries the session's bag.
            Session.BagOf = sessionId => Bag.Of(Get(null, sessionId));
            app.MapPut("/tracking/v2/{country}/{language}/{visitorId}/{sessionId}/resetRebuildFlag", () => Results.Json("OK"));

            // The bag of another session of the visitor is added to this one.
            app.MapPut(root + "/{visitorId}/{sessionId}/MergeShoppingBag", (string visitorId, string sessionId, string sourceNextSessionId) =>
            {
                var s = Get(visitorId, sessionId);
                if (!string.IsNullOrEmpty(sourceNextSessionId) && sourceNextSessionId != sessionId && sessions.TryRemove(sourceNextSessionId, out var source))
                    foreach (var line in source.Lines)
                    {
                        line["ItemID"] = s.NextLineId++;
                        s.Lines.Add(line);
                    }
                return new JsonObject { ["Bag"] = Bag.Of(s) };
            });

            app.MapPost(root + "/{visitorId}/{sessionId}/applyPromotionCode", (string visitorId, string sessionId, JsonNode code) =>
            {
                Get(visitorId, sessionId).PromoCode = (string)code;
                return Results.Json((string)code);
            });

            // Keep me in the loop: the newsletter choice for an email address, refused for an invalid one.
            app.MapPost(root + "/{visitorId}/{sessionId}/UpdateBITN/{email}/{subscribed:bool}", (string email, bool subscribed) =>
            {
                if (!Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) return Results.Json(false);
                if (subscribed) newsletter[email] = true; else newsletter.TryRemove(email, out _);
                return Results.Json(true);
            });

            // Hands the session over to the web pages: a 302 to the page, carrying the session in a cookie.
            app.MapPost(root + "/{visitorId}/{sessionId}/checkout/app", (HttpContext http, string visitorId, string sessionId) =>
                HandOver(http, Get(visitorId, sessionId), "/secure/checkout/delivery"));
            app.MapPost(root + "/{visitorId}/{sessionId}/checkout/app/promo/{code}", (HttpContext http, string visitorId, string sessionId, string code) =>
            {
                var s = Get(visitorId, sessionId);
                s.PromoCode = code;
                return HandOver(http, s, "/secure/checkout/delivery");
            });
            app.MapPost(root + "/{visitorId}/{sessionId}/account/app", (HttpContext http, string visitorId, string sessionId) =>
                HandOver(http, Get(visitorId, sessionId), "/secure/account/myaccount"));
        }

        static IResult HandOver(HttpContext http, ShopSession s, string page)
        {
            http.Response.Headers.Append("Set-Cookie", $"NextSessionId={s.SessionId}; Path=/");
            return Results.Redirect($"{Server.Root(http)}{page}?sessionid={s.SessionId}");
        }
    }
}
