// Stands in for the shop's checkout web pages that the app's checkout hand-over opens: the
// delivery page lists the session's bag with its total and links to place the order or go back to
// the bag; the complete page places the order (kept for the signed-in account's order tracking, and the
// session's bag is emptied) and gives its number.
using System;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public static class Checkout
    {
        static int nextOrder = 100001;

        public static void MapCheckout(this WebApplication app)
        {
            app.MapGet("/secure/checkout/delivery", (HttpContext http) =>
            {
                var sessionId = SessionOf(http);
                if (sessionId == null) return Results.Redirect("/shoppingbag");
                var bag = Bag.Of(Shoppers.Get(null, sessionId));
                var lines = string.Concat(bag["Items"].AsArray().Select(i =>
                    $"<li>{WebUtility.HtmlEncode((string)i["Description"])} x {(int)i["Quantity"]}</li>"));
                var query = "?sessionid=" + WebUtility.UrlEncode(sessionId);
                return Server.Page("Checkout", $"<ul>{lines}</ul><p>Total {bag["CurrencySymbol"]}{(double)bag["FinalOrderValue"]:0.00}</p>"
                    + $"<a href=\"complete{query}\">Place order</a> <a href=\"{Server.Root(http)}/shoppingbag\">Back to bag</a>");
            });

            app.MapGet("/secure/checkout/complete", (HttpContext http) =>
            {
                var sessionId = SessionOf(http);
                if (sessionId == null) return Results.Redirect("/shoppingbag");
                var s = Shoppers.Get(null, sessionId);
                int order;
                lock (s)
                {
                    if (s.Lines.Count == 0) return Server.Page("Checkout", "<p>Your bag is empty.</p>");
                    order = nextOrder++;
                    OrderTracking.Record(s, order);
                    s.Lines.Clear();
                }
                return Server.Page("Order complete", $"<p>Thank you, your order number is {order}.</p><a href=\"{Server.Root(http)}/\">Continue shopping</a>");
            });
        }

        /// <summary>The session the page was opened with (sessionid), or the one the hand-over's cookie names.</summary>
        static string SessionOf(HttpContext http) => (string)http.Request.Query["sessionid"] ?? http.Request.Cookies["NextSessionId"];
    }
}
