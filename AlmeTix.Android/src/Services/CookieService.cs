/*
 * Adds and expires cookies in the cookie collection that the injected global cookie service
 * exposes. Deleting a cookie does not remove it; it moves the cookie's expiry one day into the
 * past. Any exception thrown while deleting is swallowed.
 */
using System;
using System.Linq;
using AlmeTix.Android.Services.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Android.Services
{
    public class CookieService : ICookieService
    {
        private readonly IAndroidGlobalCookieService _androidGlobalCookieService;

        public CookieService(IAndroidGlobalCookieService cookieManagementService)
        {
            _androidGlobalCookieService = cookieManagementService;
        }

        public void AddCookie(Uri url, System.Net.Cookie cookie)
        {
            _androidGlobalCookieService.GlobalCookies.Add(url, cookie);
        }

        public void DeleteCookie(Uri url, string cookieName)
        {
            try
            {
                // If this lookup yields null, reading Name below throws, and the empty catch turns
                // the call into a no-op.
                var currentCookie = _androidGlobalCookieService.GlobalCookies.GetCookies(url)?[cookieName];

                if (!string.IsNullOrEmpty(currentCookie.Name) &&
                    currentCookie.Name.Contains(cookieName, StringComparison.OrdinalIgnoreCase))
                {
                    // A past expiry marks the cookie as expired; the cookie itself stays in the
                    // collection.
                    currentCookie.Expires = DateTime.Now.Subtract(TimeSpan.FromDays(1));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
