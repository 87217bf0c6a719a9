// Stand-in for Mono.Android's Android.Webkit: a WebView with settings, history and client callbacks (no page engine: scripts answer "null"; a posted message reaches the listeners scripts added), and a real cookie store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public enum CacheModes { Default = -1, Normal = 0, CacheElseNetwork = 1, NoCache = 2, CacheOnly = 3 }
    public enum MixedContentHandling { AlwaysAllow = 0, NeverAllow = 1, CompatibilityMode = 2 }
    public enum ClientError { Unknown = -1, HostLookup = -2, Connect = -6, Timeout = -8 }

    public interface IValueCallback : IJavaObject { void OnReceiveValue(Java.Lang.Object value); }
    public interface IWebResourceRequest : IJavaObject
    {
        Android.Net.Uri Url { get; }
        string Method { get; }
        IDictionary<string, string> RequestHeaders { get; }
        bool IsForMainFrame { get; }
        bool HasGesture { get; }
        bool IsRedirect { get; }
    }

    public class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
    {
        public WebResourceRequest(string url, bool mainFrame = true, bool gesture = false) { Url = Android.Net.Uri.Parse(url); IsForMainFrame = mainFrame; HasGesture = gesture; }
        public Android.Net.Uri Url { get; }
        public string Method { get; set; } = "GET";
        public IDictionary<string, string> RequestHeaders { get; } = new Dictionary<string, string>();
        public bool IsForMainFrame { get; }
        public bool HasGesture { get; }
        public bool IsRedirect { get; set; }
    }

    public class WebResourceResponse : Java.Lang.Object
    {
        public WebResourceResponse(string mimeType, string encoding, Stream data) { MimeType = mimeType; Encoding = encoding; Data = data; }
        public WebResourceResponse(string mimeType, string encoding, int statusCode, string reasonPhrase, IDictionary<string, string> headers, Stream data) : this(mimeType, encoding, data) { StatusCode = statusCode; ReasonPhrase = reasonPhrase; ResponseHeaders = headers; }
        public string MimeType { get; set; }
        public string Encoding { get; set; }
        public Stream Data { get; set; }
        public int StatusCode { get; set; } = 200;
        public string ReasonPhrase { get; set; } = "OK";
        public IDictionary<string, string> ResponseHeaders { get; set; }
    }

    public class WebResourceError : Java.Lang.Object
    {
        public WebResourceError(ClientError code, string description) { ErrorCode = code; DescriptionFormatted = new Java.Lang.String(description); }
        public ClientError ErrorCode { get; }
        public Java.Lang.ICharSequence DescriptionFormatted { get; }
        public string Description => DescriptionFormatted?.ToString();
    }

    public class JsResult : Java.Lang.Object { public bool? Confirmed { get; private set; } public void Confirm() => Confirmed = true; public void Cancel() => Confirmed = false; }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class JavascriptInterfaceAttribute : Attribute { }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool DisplayZoomControls { get; set; } = true;
        public bool LoadsImagesAutomatically { get; set; } = true;
        public bool AllowFileAccess { get; set; }
        public bool AllowContentAccess { get; set; } = true;
        public bool SupportZoom { get; private set; } = true;
        public bool SupportMultipleWindows { get; private set; }
        public bool AppCacheEnabled { get; private set; }
        public CacheModes CacheMode { get; set; } = CacheModes.Default;
        public MixedContentHandling MixedContentMode { get; set; } = MixedContentHandling.NeverAllow;
        public int TextZoom { get; set; } = 100;
        public string DefaultTextEncodingName { get; set; } = "UTF-8";
        public string UserAgentString { get; set; } = "Mozilla/5.0 (Linux; Android 13) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0 Mobile Safari/537.36";
        public void SetSupportZoom(bool support) => SupportZoom = support;
        public void SetAppCacheEnabled(bool flag) => AppCacheEnabled = flag;
    }

    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient() { }
        protected WebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request.Url.ToString());
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request) => null;
        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, string url) => null;
        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error) { }
        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl) { }
        public virtual void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse) { }
        public virtual void DoUpdateVisitedHistory(WebView view, string url, bool isReload) { }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public WebChromeClient() { }
        protected WebChromeClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual void OnProgressChanged(WebView view, int newProgress) { }
        public virtual bool OnJsAlert(WebView view, string url, string message, JsResult result) => false;
        public virtual bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams) => false;

        public abstract class FileChooserParams : Java.Lang.Object
        {
            public static Android.Net.Uri[] ParseResult(int resultCode, Intent data) => resultCode == -1 && data?.Data != null ? new[] { data.Data } : null;
        }
    }

    public class WebBackForwardList : Java.Lang.Object
    {
        readonly string[] urls;
        internal WebBackForwardList(string[] urls, int index) { this.urls = urls; CurrentIndex = index; }
        public int CurrentIndex { get; }
        public int Size => urls.Length;
        public WebHistoryItem CurrentItem => CurrentIndex >= 0 ? GetItemAtIndex(CurrentIndex) : null;
        public WebHistoryItem GetItemAtIndex(int index) => new WebHistoryItem(urls[index]);
    }

    public class WebHistoryItem : Java.Lang.Object
    {
        internal WebHistoryItem(string url) { Url = url; }
        public string Url { get; }
        public string OriginalUrl => Url;
    }


    public class WebView : Android.Widget.AbsoluteLayout
    {
        readonly List<string> history = new List<string>();
        int index = -1;
        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public static bool WebContentsDebuggingEnabled { get; private set; }
        public WebSettings Settings { get; } = new WebSettings();
        public WebViewClient WebViewClient { get; private set; } = new WebViewClient();
        public WebChromeClient WebChromeClient { get; private set; }
        public void SetWebViewClient(WebViewClient client) => WebViewClient = client ?? new WebViewClient();
        public void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;
        // As the engine shows it: the address a LoadUrl asked for while it loads, else the page shown.
        public string Url => pending ?? (index >= 0 ? history[index] : null);
        public string OriginalUrl => Url;
        public string Title { get; private set; }
        public int Progress { get; private set; }
        public string LoadedData { get; private set; }
        public IDictionary<string, string> LastHeaders { get; private set; }
        public Dictionary<string, Java.Lang.Object> JavascriptInterfaces { get; } = new Dictionary<string, Java.Lang.Object>();
        public List<string> EvaluatedScripts { get; } = new List<string>();
        public WebBackForwardList CopyBackForwardList() => new WebBackForwardList(history.ToArray(), index);
        public bool CanGoBack() => index > 0;
        public bool CanGoForward() => index < history.Count - 1;
        // The page gone back to shows as it was loaded (the engine's back-forward cache).
        readonly Dictionary<string, string> pagesShown = new Dictionary<string, string>();
        public void GoBack() { if (CanGoBack()) { StopLoading(); index--; LoadedData = pagesShown.GetValueOrDefault(history[index], LoadedData); Load(history[index], false); } }
        public void LoadUrl(string url) => LoadUrl(url, null);
        public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders)
        {
            LastHeaders = additionalHttpHeaders;
            if (url != null && url.StartsWith("javascript:")) { EvaluatedScripts.Add(url.Substring(11)); return; }
            StopLoading();
            // A page of this machine (the shop's stand-in server) is fetched as the engine would: LoadUrl
            // returns at once, the page is fetched off the UI thread with the headers and cookies the app
            // gave it (so its links can be followed), and its redirects, OnPageStarted and OnPageFinished
            // come later on the UI thread; a later load or StopLoading drops one not yet shown. A page off
            // this machine is not fetched: after a network round trip it shows its address and no text.
            if (System.Uri.TryCreate(url, UriKind.Absolute, out var page) && page.Scheme.StartsWith("http"))
            {
                var at = load;
                pending = url;
                void Shown(string data, string shown) { if (at != load) return; pending = null; LoadedData = data; Fields.Clear(); Show(shown); }
                if (!page.IsLoopback) PostDelayed(() => Shown(null, url), RoundTripMilliseconds);
                else System.Threading.Tasks.Task.Run(() =>
                {
                    var (data, shown) = Fetch(page, additionalHttpHeaders, at);
                    if (shown != null) Post(() => Shown(data, shown));
                });
                return;
            }
            Show(url);
        }
        void Show(string url)
        {
            if (index < history.Count - 1) history.RemoveRange(index + 1, history.Count - index - 1);
            history.Add(url); index = history.Count - 1;
            Load(url, true);
        }
        int load;
        const long RoundTripMilliseconds = 1000;
        string pending;
        static readonly System.Net.Http.HttpClient pages = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler { UseCookies = false, AllowAutoRedirect = false });
        // As the engine does: the cookies each answer sets are kept, a redirect is offered to the
        // client on the UI thread (which may take it over) and followed, and the page's address is
        // where it ends; none where the client took it over or a later load replaced it.
        (string, string) Fetch(System.Uri page, IDictionary<string, string> headers, int at)
        {
            for (var hops = 0; ; hops++)
            {
                using var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, page);
                foreach (var h in headers ?? new Dictionary<string, string>()) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                if (CookieManager.Instance.GetCookie(page.ToString()) is string cookies) request.Headers.TryAddWithoutValidation("Cookie", cookies);
                // A page nothing answers is an error page, as the engine shows it.
                System.Net.Http.HttpResponseMessage answer;
                try { answer = pages.Send(request); } catch (System.Net.Http.HttpRequestException) { return (null, page.ToString()); }
                using var response = answer;
                foreach (var cookie in response.Headers.TryGetValues("Set-Cookie", out var set) ? set : Array.Empty<string>()) CookieManager.Instance.SetCookie(page.ToString(), cookie);
                var next = response.Headers.Location == null ? null : new System.Uri(page, response.Headers.Location);
                if ((int)response.StatusCode / 100 != 3 || next?.IsLoopback != true || hops == 10)
                    return (response.IsSuccessStatusCode ? response.Content.ReadAsStringAsync().Result : null, (next ?? page).ToString());
                page = next;
                var go = false;
                using (var asked = new System.Threading.ManualResetEventSlim())
                {
                    Post(() =>
                    {
                        try { go = at == load && !WebViewClient.ShouldOverrideUrlLoading(this, new WebResourceRequest(page.ToString()) { IsRedirect = true }) && at == load; }
                        finally { if (!go && at == load) pending = null; asked.Set(); }
                    });
                    asked.Wait();
                }
                if (!go) return (null, null);
            }
        }
        public void LoadData(string data, string mimeType, string encoding) => LoadDataWithBaseURL(null, data, mimeType, encoding, null);
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            LoadedData = data;
            // The page's title is its <title>, as the engine reads it.
            Title = System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(data ?? "", @"<title\b[^>]*>\s*(.*?)\s*</title>", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value);
            StopLoading();
            history.Add(baseUrl ?? "about:blank"); index = history.Count - 1;
            Load(Url, true);
        }
        /// <summary>The shown page's form fields by id, as the user filled them.</summary>
        public Dictionary<string, string> Fields { get; } = new Dictionary<string, string>();
        public void NavigateTo(string url, bool userGesture = true)
        {
            // A form sent by GET: the page's fields that its query names held those values.
            if (System.Uri.TryCreate(url, UriKind.Absolute, out var address))
                foreach (var pair in address.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2)))
                    if (LoadedData?.Contains("id=\"" + pair[0] + "\"") == true) Fields[pair[0]] = System.Net.WebUtility.UrlDecode(pair.Length > 1 ? pair[1] : "");
            var request = new WebResourceRequest(url, true, userGesture);
            if (!WebViewClient.ShouldOverrideUrlLoading(this, request)) LoadUrl(url);
        }
        // As the engine tells a page: OnPageStarted once it is shown, OnPageFinished on a later turn once
        // it has loaded; a load begun in between (LoadUrl, GoBack, StopLoading) ends it untold.
        void Load(string url, bool fresh)
        {
            if (fresh && url != null) pagesShown[url] = LoadedData;
            var at = load;
            Post(() =>
            {
                if (at != load) return;
                Progress = 0;
                WebViewClient.OnPageStarted(this, url, null);
                WebViewClient.DoUpdateVisitedHistory(this, url, !fresh);
                Post(() =>
                {
                    if (at != load) return;
                    Progress = 100;
                    WebChromeClient?.OnProgressChanged(this, 100);
                    WebViewClient.OnPageFinished(this, url);
                });
            });
        }
        public void Reload() { if (Url != null) Load(Url, false); }
        public void StopLoading() { load++; pending = null; }
        public void ClearHistory() { if (index >= 0) { var cur = history[index]; history.Clear(); history.Add(cur); index = 0; } }
        public void ClearCache(bool includeDiskFiles) { }
        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            EvaluatedScripts.Add(script);
            // A field of the page is read (document.getElementById("id").value) or set (... = "text"),
            // its value given back JSON-encoded; any other script answers null.
            var field = System.Text.RegularExpressions.Regex.Match(script, @"^document\.getElementById\(""(\w+)""\)\.value(?:\s*=\s*(.*))?$");
            if (LoadedData?.Contains("id=\"" + field.Groups[1].Value + "\"") != true) field = System.Text.RegularExpressions.Match.Empty;
            if (field.Success && field.Groups[2].Success) Fields[field.Groups[1].Value] = System.Text.Json.JsonSerializer.Deserialize<string>(field.Groups[2].Value);
            var result = field.Success && Fields.TryGetValue(field.Groups[1].Value, out var value) ? System.Text.Json.JsonSerializer.Serialize(value) : "null";
            // The page's form named in document.NAME.submit(), sent by GET with its fields, as the engine sends it.
            var submit = System.Text.RegularExpressions.Regex.Match(script, @"^document\.(\w+)\.submit\(\);?$");
            if (submit.Success && LoadedData?.Contains("name=\"" + submit.Groups[1].Value + "\" method=\"get\"") == true)
                Post(() => NavigateTo(Url.Split('?')[0] + "?" + string.Join("&", Fields.Select(f => f.Key + "=" + System.Uri.EscapeDataString(f.Value)))));
            if (resultCallback != null) Post(() => resultCallback.OnReceiveValue(new Java.Lang.String(result)));
        }
        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => JavascriptInterfaces[interfaceName] = obj;
        /// <summary>
        /// The page posts a message (window.postMessage): each 'message' listener the evaluated scripts
        /// added, of the form Interface.Method(JSON.stringify(e.data)), calls that method of the
        /// JavaScript interface with the message's JSON, as the page's own script would.
        /// </summary>
        public void PostMessage(string json)
        {
            foreach (var script in EvaluatedScripts.Where(x => System.Text.RegularExpressions.Regex.IsMatch(x, @"addEventListener\(\s*'message'")).ToList())
                foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(script, @"(\w+)\.(\w+)\(\s*JSON\.stringify\(\s*e\.data\s*\)\s*\)"))
                    if (JavascriptInterfaces.TryGetValue(m.Groups[1].Value, out var target)
                        && target.GetType().GetMethod(m.Groups[2].Value) is System.Reflection.MethodInfo method && method.GetCustomAttributes(typeof(JavascriptInterfaceAttribute), false).Length > 0)
                        method.Invoke(target, new object[] { new Java.Lang.String(json) });
        }
        public void RemoveJavascriptInterface(string interfaceName) => JavascriptInterfaces.Remove(interfaceName);
        public void SetInitialScale(int scaleInPercent) { }
        public void OnPause() { }
        public void OnResume() { }
        public void Destroy() { StopLoading(); history.Clear(); index = -1; }
    }


    public class CookieManager : Java.Lang.Object
    {
        readonly Dictionary<string, Dictionary<string, string>> cookies = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        public static CookieManager Instance { get; } = new CookieManager();
        public bool AcceptCookie { get; private set; } = true;
        public void SetAcceptCookie(bool accept) => AcceptCookie = accept;
        static string Host(string url) => System.Uri.TryCreate(url, UriKind.Absolute, out var u) ? u.Host : url;
        public void SetCookie(string url, string value) => SetCookie(url, value, null);
        public void SetCookie(string url, string value, IValueCallback callback)
        {
            var parts = value.Split(';');
            var nv = parts[0].Split(new[] { '=' }, 2);
            var host = Host(url);
            foreach (var p in parts.Skip(1)) { var a = p.Trim().Split(new[] { '=' }, 2); if (a[0].Equals("domain", StringComparison.OrdinalIgnoreCase) && a.Length > 1) host = a[1].TrimStart('.'); }
            var expired = parts.Skip(1).Any(p => p.Trim().StartsWith("expires=", StringComparison.OrdinalIgnoreCase) && DateTime.TryParse(p.Trim().Substring(8), out var d) && d < DateTime.UtcNow)
                || parts.Skip(1).Any(p => p.Trim().Equals("max-age=0", StringComparison.OrdinalIgnoreCase));
            lock (cookies)
            {
                if (!cookies.TryGetValue(host, out var c)) cookies[host] = c = new Dictionary<string, string>();
                if (expired) c.Remove(nv[0].Trim()); else c[nv[0].Trim()] = nv.Length > 1 ? nv[1].Trim() : "";
            }
            callback?.OnReceiveValue(new Java.Lang.Boolean(true));
        }
        public string GetCookie(string url)
        {
            var host = Host(url);
            lock (cookies)
            {
                var all = cookies.Where(kv => host.Equals(kv.Key, StringComparison.OrdinalIgnoreCase) || host.EndsWith("." + kv.Key, StringComparison.OrdinalIgnoreCase)).SelectMany(kv => kv.Value).Select(kv => kv.Key + "=" + kv.Value).ToList();
                return all.Count == 0 ? null : string.Join("; ", all);
            }
        }
        public void RemoveAllCookie() { lock (cookies) cookies.Clear(); }
        public void RemoveExpiredCookie() { }
        public void Flush() { }
    }

    public class CookieSyncManager : Java.Lang.Object
    {
        public static CookieSyncManager Instance { get; } = new CookieSyncManager();
        public static CookieSyncManager CreateInstance(Context context) => Instance;
        public void Sync() => CookieManager.Instance.Flush();
    }

}

namespace Android.Widget
{
    public class AbsoluteLayout : Android.Views.ViewGroup
    {
        public AbsoluteLayout(Context context) : base(context) { }
        public AbsoluteLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsoluteLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
