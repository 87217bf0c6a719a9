using System.Collections.Generic;
using Android.Webkit;
using Square.OkHttp3;

namespace Next.Droid.WebViewClients
{
    /// <summary>
    /// Lets a native login request share the web view's cookies: the request carries the cookies
    /// CookieManager holds for its address, and the cookies the response sets go back into it.
    /// </summary>
    public class CustomCookieJar : Java.Lang.Object, ICookieJar
    {
        public IList<Cookie> LoadForRequest(HttpUrl url)
        {
            var cookies = new List<Cookie>();
            var header = CookieManager.Instance.GetCookie(url.ToString());
            if (string.IsNullOrEmpty(header))
                return cookies;

            foreach (var part in header.Split(';'))
            {
                var cookie = Cookie.Parse(url, part.Trim());
                if (cookie != null)
                    cookies.Add(cookie);
            }
            return cookies;
        }

        public void SaveFromResponse(HttpUrl url, IList<Cookie> cookies)
        {
            foreach (var cookie in cookies)
                CookieManager.Instance.SetCookie(url.ToString(), cookie.ToString());
        }
    }
}
