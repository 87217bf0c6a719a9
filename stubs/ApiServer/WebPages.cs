// Stands in for the shop's website where the app hands a session over (Shoppers.HandOver): the
// checkout page shows the session's bag and total, the account page the signed-in account or the
// way to sign in. The session comes from the sessionid the page was opened with, or its cookie.
using System.Linq;
using System.Net;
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
                return Page("Checkout", $"<ul>{lines}</ul><p>Total: {bag["CurrencySymbol"]}{(double)bag["FinalOrderValue"]:0.00}</p>");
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
