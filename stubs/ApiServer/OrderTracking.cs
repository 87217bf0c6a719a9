// Stands in for the shop's order tracking web page (secure/account/MyAccount/OrderTracking, the
// address the app builds from the account hand-over's host): the orders placed at checkout
// (Checkout.cs) by the account signed in on the session's web pages, newest first, each with its
// date, status, total and items; a signed-out session is sent to sign in as my account sends it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public static class OrderTracking
    {
        /// <summary>Account number to the orders it placed, oldest first.</summary>
        static readonly ConcurrentDictionary<string, List<JsonObject>> orders = new ConcurrentDictionary<string, List<JsonObject>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Keeps the order the session's bag makes for the account signed in on it (a guest's order is kept by no account).</summary>
        public static void Record(ShopSession s, int number)
        {
            if (s.AccountNumber == null) return;
            var bag = Bag.Of(s);
            var list = orders.GetOrAdd(s.AccountNumber, _ => new List<JsonObject>());
            lock (list)
                list.Add(new JsonObject
                {
                    ["Number"] = number,
                    ["Date"] = DateTime.Now.ToString("d MMMM yyyy", CultureInfo.GetCultureInfo("en-GB")),
                    ["Status"] = "Processing",
                    ["Total"] = $"{bag["CurrencySymbol"]}{(double)bag["FinalOrderValue"]:0.00}",
                    ["Items"] = bag["Items"].DeepClone(),
                });
        }

        public static void MapOrderTracking(this WebApplication app)
        {
            app.MapGet("/secure/account/myaccount/ordertracking", (HttpContext http) =>
            {
                if (SignIn.HandedOver(http) is IResult again) return again;
                var account = SignIn.SessionOf(http)?.AccountNumber;
                if (Accounts.Find(account) == null) return SignIn.ToSignIn(http);
                var placed = orders.TryGetValue(account, out var list) ? list : new List<JsonObject>();
                string body;
                lock (placed)
                    body = placed.Count == 0 ? "<p>You have no orders to track.</p>" : string.Concat(Enumerable.Reverse(placed).Select(o =>
                        $"<h2>Order {o["Number"]}</h2><p>Placed {o["Date"]}: {o["Status"]}, total {WebUtility.HtmlEncode((string)o["Total"])}</p><ul>"
                        + string.Concat(o["Items"].AsArray().Select(i => $"<li>{WebUtility.HtmlEncode((string)i["Description"])}, size {WebUtility.HtmlEncode((string)i["SizeDescription"])}, quantity {(int)i["Quantity"]}</li>"))
                        + "</ul>"));
                return Server.Page("Order Tracking", body);
            });
        }
    }
}
