/*
 * Keeps a cookie URI and two cookies in memory, persists them in Akavache's LocalMachine cache,
 * and builds a shared CookieContainer from them. Each getter loads its value from the cache while
 * the field is null, blocking on Wait, and falls back to null if the read throws, as when the key
 * was never stored. Each setter updates the field and starts a background task that writes it to
 * the cache. GlobalCookies assembles the container once, and ClearGlobalCookies drops it so the
 * next read rebuilds it from the stored values.
 */
using System;
using System.Net;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using AlmeTix.Android.Services.Interfaces;

namespace AlmeTix.Android.Services
{
    public class AndroidGlobalCookieService : IAndroidGlobalCookieService
    {
        Uri _cookieUri;
        public Uri CookieUri
        {
            get
            {
                // A null result is not remembered, so while nothing is stored every read tries the
                // cache again. The same holds for both cookie properties.
                if (_cookieUri is null)
                {
                    try
                    {
                        _cookieUri = BlobCache.LocalMachine.GetObject<Uri>("CookieUri").Wait();
                    }
                    catch (Exception)
                    {
                        _cookieUri = null;
                    }
                }
                return _cookieUri;
            }
            set
            {
                _cookieUri = value;
                var factory = new TaskFactory();
                // The task reads the field when it runs, not when the setter is called. After
                // quick successive sets, it writes whichever value is current at that time.
                factory.StartNew(() => { BlobCache.LocalMachine.InsertObject("CookieUri", _cookieUri); });
            }
        }

        Cookie _visitorCookie;
        public Cookie VisitorCookie
        {
            get
            {
                if (_visitorCookie is null)
                {
                    try
                    {
                        _visitorCookie = BlobCache.LocalMachine.GetObject<Cookie>("VisitorCookie").Wait();
                    }
                    catch (Exception)
                    {
                        _visitorCookie = null;
                    }
                }
                return _visitorCookie;
            }
            set
            {
                _visitorCookie = value;
                var factory = new TaskFactory();
                factory.StartNew(() => { BlobCache.LocalMachine.InsertObject("VisitorCookie", _visitorCookie); });
            }
        }

        Cookie _nextCookie;
        public Cookie NextCookie
        {
            get
            {
                if (_nextCookie is null)
                {
                    try
                    {
                        _nextCookie = BlobCache.LocalMachine.GetObject<Cookie>("NextCookie").Wait();
                    }
                    catch (Exception)
                    {
                        _nextCookie = null;
                    }
                }
                return _nextCookie;
            }
            set
            {
                // Every stored NextCookie gets an expiry 23 hours after local now, replacing any
                // expiry the caller set. The instance passed in is changed as well.
                value.Expires = DateTime.Now.AddHours(23);
                _nextCookie = value;
                var factory = new TaskFactory();
                factory.StartNew(() => { BlobCache.LocalMachine.InsertObject("NextCookie", _nextCookie); });
            }
        }

        CookieContainer _cookies;
        public CookieContainer GlobalCookies
        {
            get
            {
                if (_cookies is null)
                {
                    _cookies = new CookieContainer();
                    // Without a CookieUri no cookies are added, but the empty container is still
                    // kept and returned until ClearGlobalCookies is called.
                    if (CookieUri is not null)
                    {
                        ApplyCookie("Visitor", VisitorCookie);
                        ApplyCookie("Next", NextCookie);
                    }
                }
                return _cookies;
            }
        }

        /// <summary>
        /// Apply the cookie to cookie container if it exists
        /// </summary>
        /// <param name="cookie"></param>
        public void ApplyCookie(string cookieName, Cookie cookie)
        {
            if (cookie is not null)
            {
                try
                {
                    // The copy carries only Name, Value and Path, so its domain comes from
                    // CookieUri on add. This method relies on _cookies already existing, as it
                    // does when called from GlobalCookies.
                    var newCookie = new Cookie(cookie.Name, cookie.Value, cookie.Path);
                    _cookies.Add(CookieUri, newCookie);
                }
                catch (Exception e)
                {
                    // A failed add is only logged along with the container's counts. The cookie is
                    // skipped and the other cookies stay in the container.
                    var cookies = _cookies.GetCookies(CookieUri);
                    Console.WriteLine(
                        $"App crash when adding {cookieName} Cookie: {cookie.Name} with URI: {CookieUri} to cookie container.{Environment.NewLine} " +
                        $"Cookies already stored: {_cookies.Count}. {Environment.NewLine} " +
                        $"Cookies stored for this domain: {cookies.Count}");

                }
            }
        }

        public void ClearGlobalCookies()
        {
            // Only the in-memory container is dropped. The cached URI and cookies remain and are
            // applied again on the next GlobalCookies read.
            _cookies = null;
        }
    }
}
