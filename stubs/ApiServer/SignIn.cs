// Stands in for the shop's account web pages that the app's account hand-over opens. The session
// the hand-over names (sessionid) becomes the pages' cookie; a signed-out session is sent to a
// sign-in page, whose form (a GET, so a plain link plays it) signs the session in with an account
// of data/accounts.json and goes on to my account; wrong details show the page's alert.
using System;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public static class SignIn
    {
        public static void MapSignIn(this WebApplication app)
        {
            // A signed-out session is sent to sign in: in the credit account's app mode (the cookie the
            // app's credit screens set) to the credit account's sign-in.
            app.MapGet("/secure/account/myaccount", (HttpContext http) =>
            {
                if (HandedOver(http) is IResult again) return again;
                var account = Accounts.Find(SessionOf(http)?.AccountNumber);
                if (account == null) return ToSignIn(http);
                return Server.Page("My Account", $"<p>Hello {WebUtility.HtmlEncode(FirstName(account))}</p><p>{WebUtility.HtmlEncode((string)account["Username"])}</p><a href=\"logout\">Sign out</a>");
            });

            // The sign-in pages: the form signs the session in and the page is asked again, which sends
            // a signed-in session on to my account; wrong details show the page's alert.
            foreach (var path in new[] { "/secure/account/login", "/secure/account/myaccount/braritra/signin" })
                app.MapGet(path, (HttpContext http, string emailOrAccountNumber, string password) =>
                {
                    if (emailOrAccountNumber != null && Into(http, emailOrAccountNumber, password)) return Results.Redirect(Server.Root(http) + http.Request.Path);
                    if (emailOrAccountNumber == null && Accounts.Find(SessionOf(http)?.AccountNumber) != null) return Results.Redirect(Server.Root(http) + "/secure/account/myaccount");
                    return Server.Page("Sign In", (emailOrAccountNumber == null ? "" : "<div class=\"nx-alertbody\">Incorrect details, please try again.</div>") + Form);
                });
        }

        /// <summary>Signs the pages' session in with the account the email (or account number) and password name; false if none does.</summary>
        static bool Into(HttpContext http, string emailOrAccountNumber, string password)
        {
            var s = SessionOf(http);
            var account = Data.Load("accounts").AsArray().FirstOrDefault(a => (string)a["Password"] == password
                && (string.Equals((string)a["Username"], emailOrAccountNumber, StringComparison.OrdinalIgnoreCase) || string.Equals((string)a["AccountNumber"], emailOrAccountNumber, StringComparison.OrdinalIgnoreCase)));
            if (account == null || s == null) return false;
            s.AccountNumber = (string)account["AccountNumber"];
            return true;
        }

        /// <summary>Sends a signed-out session to sign in: in the credit account's app mode to the credit account's sign-in.</summary>
        internal static IResult ToSignIn(HttpContext http) =>
            Results.Redirect(Server.Root(http) + (http.Request.Cookies["UKBrariTraAppMode"] == "true" ? "/secure/account/myaccount/braritra/signin" : "/secure/account/login"));

        public static string FirstName(JsonNode account) => ((string)account["FullName"]).Split(' ')[0];

        const string Form = "<form name=\"userlogin\" method=\"get\"><input id=\"EmailOrAccountNumber\" name=\"EmailOrAccountNumber\"/>"
            + "<input id=\"Password\" name=\"Password\" type=\"password\"/><button id=\"SignInBtn\" type=\"submit\">Sign in</button></form>";

        /// <summary>A page opened by the hand-over (sessionid) keeps the session in its cookie and is asked again without it.</summary>
        internal static IResult HandedOver(HttpContext http)
        {
            string sessionId = http.Request.Query["sessionid"];
            if (sessionId == null) return null;
            http.Response.Headers.Append("Set-Cookie", $"NextSessionId={sessionId}; Path=/");
            return Results.Redirect(Server.Root(http) + http.Request.Path);
        }

        internal static ShopSession SessionOf(HttpContext http) =>
            http.Request.Cookies["NextSessionId"] is string sessionId ? Shoppers.Get(null, sessionId) : null;
    }
}
