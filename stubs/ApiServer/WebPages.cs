// Stands in for the shop's website where the app hands a session over (Shoppers.HandOver): the
// checkout page shows the session's bag and total and places the order (the bag becomes an order
// and empties; the page goes on to checkout/complete#or=NUMBER, where the app reads the order
// number), the account page shows the signed-in account or the way to sign in, and order tracking
// lists the visitor's orders. The session comes from the sessionid the page was opened with, or its cookie.
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public static class WebPages
    {
        public static string SessionOf(HttpContext http) => (string)http.Request.Query["sessionid"] ?? http.Request.Cookies["NextSessionId"];

        static IResult Page(string title, string body) =>
            Results.Content($"<html><head><title>{WebUtility.HtmlEncode(title)}</title></head><body><h1>{WebUtility.HtmlEncode(title)}</h1>{body}</body></html>", "text/html");

        public static void MapWebPages(this WebApplication app)
        {
            app.MapGet("/secure/checkout/delivery", (HttpContext http) =>
            {
                var id = SessionOf(http);
                if (string.IsNullOrEmpty(id)) return Results.Redirect("/secure/account/Login");
                var bag = Bag.Of(Shoppers.Get(null, id));
                var lines = string.Concat(bag["Items"].AsArray().Select(i => $"<li>{WebUtility.HtmlEncode((string)i["Description"])} x {i["Quantity"]}: {WebUtility.HtmlEncode((string)i["PriceFormatted"])}</li>"));
                return Page("Checkout", $"<ul>{lines}</ul><p>Total: {bag["CurrencySymbol"]}{(double)bag["FinalOrderValue"]:0.00}</p>"
                    + $"<form method=\"post\" action=\"placeorder?sessionid={id}\"><button type=\"submit\">Place order</button></form>");
            });
            app.MapMethods("/secure/checkout/placeorder", new[] { "GET", "POST" }, (HttpContext http) =>
            {
                var id = SessionOf(http);
                if (string.IsNullOrEmpty(id)) return Results.Redirect("/secure/account/Login");
                var s = Shoppers.Get(null, id);
                var bag = Bag.Of(s);
                var orderable = bag["Items"].AsArray().Where(i => (bool)i["CanOrder"] && !((bool)i["IsFreeGiftItem"] && (bool)i["Rejected"])).ToList();
                if (orderable.Count == 0) return Results.Redirect($"/secure/checkout/delivery?sessionid={id}");
                var visitor = Shoppers.VisitorOf(s.VisitorId);
                string number;
                lock (visitor)
                {
                    number = $"Y{visitor.Orders.Count + 1:000}{id[..4].ToUpperInvariant()}";
                    visitor.Orders.Add(new JsonObject
                    {
                        ["Number"] = number, ["Date"] = System.DateTime.Now.ToString("dd/MM/yyyy"), ["Status"] = "Order placed",
                        ["Total"] = $"{bag["CurrencySymbol"]}{(double)bag["FinalOrderValue"]:0.00}",
                        ["Lines"] = new JsonArray(orderable.Select(i => (JsonNode)$"{i["Description"]} x {i["Quantity"]}").ToArray()),
                    });
                }
                lock (s) s.Lines.RemoveAll(l => orderable.Any(i => (int)i["ItemID"] == (int)l["ItemID"]));
                return Results.Redirect($"/secure/checkout/complete#or={number}");
            });
            app.MapGet("/secure/checkout/complete", () => Page("Thank you for your order", "<p>Your order is on its way.</p>"));
            app.MapGet("/secure/account/MyAccount/OrderTracking", (HttpContext http) =>
            {
                var id = SessionOf(http);
                var visitor = Shoppers.VisitorOf(string.IsNullOrEmpty(id) ? null : Shoppers.Get(null, id).VisitorId);
                lock (visitor)
                    return Page("Order tracking", visitor.Orders.Count == 0 ? "<p>You have no orders.</p>" : "<ul>" + string.Concat(visitor.Orders.Select(o =>
                        $"<li>{o["Number"]} {o["Date"]} {WebUtility.HtmlEncode((string)o["Status"])} {WebUtility.HtmlEncode((string)o["Total"])}: {WebUtility.HtmlEncode(string.Join(", ", o["Lines"].AsArray().Select(l => (string)l)))}</li>")) + "</ul>");
            });
            app.MapGet("/secure/account/myaccount", (HttpContext http) =>
            {
                var id = SessionOf(http);
                var account = string.IsNullOrEmpty(id) ? null : Accounts.Find(Shoppers.Get(null, id).AccountNumber);
                return account == null
                    ? Results.Redirect($"/secure/account/myaccount/braritra/signin?sessionid={id}")
                    : Page("My Account", $"<p>{WebUtility.HtmlEncode((string)account["FullName"])}</p>");
            });
        }
    }
}
