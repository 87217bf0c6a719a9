// Stands in for the shop's HTTP API: the store credit account (data/accounts.json). The account's
// web sign-in page links an account to the shopping session; the order API then gives that
// session's card details and the credit still available (limit less balance).
using System;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public static class Accounts
    {
        public static JsonNode Find(string accountNumber) => accountNumber == null ? null :
            Data.Load("accounts").AsArray().FirstOrDefault(a => (string)a["AccountNumber"] == accountNumber);

        public static void MapStoreCredit(this WebApplication app)
        {
            app.MapGet("/order/v2/{country}/{language}/{visitorId}/{sessionId}/brariTraDetails", (string visitorId, string sessionId) =>
            {
                var account = Find(Shoppers.Get(visitorId, sessionId).AccountNumber);
                if (account == null) return Results.Unauthorized();
                return Results.Json(new JsonObject
                {
                    ["FullName"] = (string)account["FullName"],
                    ["CardNumber"] = (string)account["CardNumber"],
                    ["IssueNumber"] = (string)account["IssueNumber"],
                    ["StartDate"] = (string)account["StartDate"],
                    ["ExpiryDate"] = (string)account["ExpiryDate"],
                    ["QRString"] = ((string)account["CardNumber"]).Replace(" ", ""),
                    ["IsDirectoryCard"] = (bool)account["IsDirectoryCard"],
                    ["AvailableCredit"] = (decimal)account["CreditLimit"] - (decimal)account["Balance"],
                });
            });

            // The web sign-in page: a form posting the email and password; the session comes from
            // the cookie the hand-over set (or the sessionid the page was opened with).
            app.MapGet("/secure/account/myaccount/braritra/signin", (HttpContext http) => Results.Content(
                "<html><body><form method=\"post\"><input name=\"username\" type=\"email\"/><input name=\"password\" type=\"password\"/>"
                + $"<input name=\"sessionid\" type=\"hidden\" value=\"{WebUtility.HtmlEncode(SessionOf(http))}\"/><button type=\"submit\">Sign in</button></form></body></html>", "text/html"));
            app.MapPost("/secure/account/myaccount/braritra/signin", async (HttpContext http) =>
            {
                var form = await http.Request.ReadFormAsync();
                var account = Data.Load("accounts").AsArray().FirstOrDefault(a =>
                    string.Equals((string)a["Username"], form["username"], StringComparison.OrdinalIgnoreCase) && (string)a["Password"] == form["password"]);
                var sessionId = (string)form["sessionid"] ?? SessionOf(http);
                if (account == null || string.IsNullOrEmpty(sessionId))
                    return Results.Redirect("/secure/account/MyAccount/braritra/Error");
                Shoppers.Get(null, sessionId).AccountNumber = (string)account["AccountNumber"];
                return Results.Redirect("/secure/account/myaccount");
            });
        }

        /// <summary>The session the page was opened with (sessionid), or the one the hand-over's cookie names.</summary>
        static string SessionOf(HttpContext http) => (string)http.Request.Query["sessionid"] ?? http.Request.Cookies["NextSessionId"];
    }
}
