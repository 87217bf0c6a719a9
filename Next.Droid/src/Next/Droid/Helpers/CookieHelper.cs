/*
 * Adjusts WebView cookies for the host of a given URL. CheckForBrariTraCookieAndRemove inspects
 * the host's cookie string and overwrites two flags. AddUserEmailCookie stores an encrypted
 * account email cookie. Both write cookies scoped to the URL's host and path.
 */
using System;
using Android.Webkit;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Infrastructure;
using AlmeTix.Shared;
using AlmeTix.Shared.Infrastructure.BotManager;
using AlmeTix.Shared.SaleEvent;

namespace Next.Droid.Helpers
{
    public class CookieHelper
    {
        public static void CheckForBrariTraCookieAndRemove(Uri url)
        {
            if (url != null)
            {
                var cookies = CookieManager.Instance.GetCookie(url.Host);
                // The match runs on the lower-cased cookie string, so any casing of the name or
                // value is caught; a null cookie string counts as no match.
                if (cookies?.ToLower().Contains("ukbraritraappmode=true") ?? false)
                {
                    CookieManager.Instance.SetCookie(url.Host, "UKBrariTraAppMode=false; Domain=" + url.Host + "; Path=" + url.LocalPath);
                }

                if (cookies?.ToLower().Contains("nextdevicetype=desktop") ?? false)
                {
                    CookieManager.Instance.SetCookie(url.Host, "NextDeviceType=Mobile; Domain=" + url.Host + "; Path=" + url.LocalPath);
                }
            }

            // Flush runs even when url is null, so pending cookie writes are persisted in every
            // case.
            CookieManager.Instance.Flush();
        }

        public static void AddUserEmailCookie(string emailAddress, Uri url)
        {
            // With a null URL or an empty email nothing is written. Unlike the method above, this
            // one does not flush.
            if (url != null && !string.IsNullOrEmpty(emailAddress))
            {
                var secure = new Security(true);
                // The email is encrypted through Security and then Base64-encoded, so the cookie
                // value contains no raw address.
                emailAddress = Convert.ToBase64String(secure.Encrypt(emailAddress));

                CookieManager.Instance.SetCookie(url.Host, "accountEmail=" + emailAddress + "; Domain=" + url.Host + "; Path=" + url.LocalPath);
            }
        }
    }
}
