// Stands in for the shop's HTTP API: the store credit account (data/accounts.json). The account
// signed in on the session's web pages (SignIn.cs) is the session's; the order API gives its card
// details and the credit still available (limit less balance).
using System;
using System.Linq;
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
        }
    }
}
