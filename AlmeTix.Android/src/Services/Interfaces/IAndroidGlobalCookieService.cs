using System;
using System.Net;

namespace AlmeTix.Android.Services.Interfaces
{
    /// <summary>
    /// The site's cookies, kept across app restarts, and the container the app's HTTP clients
    /// send them from.
    /// </summary>
    public interface IAndroidGlobalCookieService
    {
        Uri CookieUri { get; set; }

        Cookie VisitorCookie { get; set; }

        Cookie NextCookie { get; set; }

        CookieContainer GlobalCookies { get; }

        void ApplyCookie(string cookieName, Cookie cookie);

        void ClearGlobalCookies();
    }
}
