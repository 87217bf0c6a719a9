// Stand-in for Square.OkHttp3 (Xamarin binding of OkHttp): a synchronous HTTP client over System.Net.Http.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Square.OkHttp3
{
    public class OkHttpClient : Java.Lang.Object
    {
        internal bool Redirects = true, SslRedirects = true;
        internal TimeSpan Timeout = TimeSpan.FromSeconds(10);
        internal ICookieJar Jar;

        public Builder NewBuilder() => new Builder(this);
        public ICall NewCall(Request request) => new RealCall(this, request);

        public class Builder : Java.Lang.Object
        {
            readonly OkHttpClient _client = new OkHttpClient();

            public Builder() { }

            internal Builder(OkHttpClient from)
            {
                _client.Redirects = from.Redirects;
                _client.SslRedirects = from.SslRedirects;
                _client.Timeout = from.Timeout;
                _client.Jar = from.Jar;
            }

            public Builder FollowRedirects(bool follow) { _client.Redirects = follow; return this; }
            public Builder FollowSslRedirects(bool follow) { _client.SslRedirects = follow; return this; }
            public Builder ConnectTimeout(long timeout, Java.Util.Concurrent.TimeUnit unit) => SetTimeout(timeout, unit);
            public Builder WriteTimeout(long timeout, Java.Util.Concurrent.TimeUnit unit) => SetTimeout(timeout, unit);
            public Builder ReadTimeout(long timeout, Java.Util.Concurrent.TimeUnit unit) => SetTimeout(timeout, unit);
            public Builder CookieJar(ICookieJar jar) { _client.Jar = jar; return this; }
            public OkHttpClient Build() => _client;

            Builder SetTimeout(long timeout, Java.Util.Concurrent.TimeUnit unit)
            {
                _client.Timeout = TimeSpan.FromMilliseconds(unit.ToMillis(timeout));
                return this;
            }
        }
    }

    public interface ICall : Android.Runtime.IJavaObject
    {
        Response Execute();
    }

    sealed class RealCall : Java.Lang.Object, ICall
    {
        readonly OkHttpClient _client;
        readonly Request _request;

        public RealCall(OkHttpClient client, Request request)
        {
            _client = client;
            _request = request;
        }

        public Response Execute()
        {
            var url = HttpUrl.Get(_request.UrlString);
            using var handler = new HttpClientHandler { AllowAutoRedirect = _client.Redirects, UseCookies = false };
            using var http = new HttpClient(handler) { Timeout = _client.Timeout };
            var message = new HttpRequestMessage(new HttpMethod(_request.Method), _request.UrlString);
            if (_request.Body != null) message.Content = new ByteArrayContent(_request.Body.Bytes) { Headers = { { "Content-Type", _request.Body.ContentType } } };
            foreach (var (name, value) in _request.Headers)
                if (!message.Headers.TryAddWithoutValidation(name, value)) message.Content?.Headers.TryAddWithoutValidation(name, value);
            var cookies = _client.Jar?.LoadForRequest(url);
            if (cookies != null && cookies.Count > 0) message.Headers.TryAddWithoutValidation("Cookie", string.Join("; ", cookies.Select(c => c.Name() + "=" + c.Value())));
            try
            {
                using var result = http.Send(message);
                var headers = result.Headers.Concat(result.Content.Headers).SelectMany(h => h.Value.Select(v => (h.Key, v))).ToList();
                if (_client.Jar != null)
                {
                    var set = headers.Where(h => string.Equals(h.Key, "Set-Cookie", StringComparison.OrdinalIgnoreCase)).Select(h => Cookie.Parse(url, h.v)).Where(c => c != null).ToList();
                    if (set.Count > 0) _client.Jar.SaveFromResponse(url, set);
                }
                using var stream = result.Content.ReadAsStream();
                var body = new MemoryStream();
                stream.CopyTo(body);
                body.Position = 0;
                return new Response((int)result.StatusCode, headers, new ResponseBody(body));
            }
            catch (HttpRequestException e)
            {
                throw new Java.IO.IOException(e.Message);
            }
            catch (TaskCanceledException e)
            {
                throw new Java.IO.IOException(e.Message);
            }
        }
    }

    public class Request : Java.Lang.Object
    {
        internal string UrlString, Method = "GET";
        internal RequestBody Body;
        internal readonly List<(string, string)> Headers = new List<(string, string)>();

        public class Builder : Java.Lang.Object
        {
            readonly Request _request = new Request();

            public Builder Url(string url) { _request.UrlString = url; return this; }
            public Builder Post(RequestBody body) { _request.Method = "POST"; _request.Body = body; return this; }
            public Builder AddHeader(string name, string value) { _request.Headers.Add((name, value)); return this; }
            public Builder Header(string name, string value) { _request.Headers.RemoveAll(h => string.Equals(h.Item1, name, StringComparison.OrdinalIgnoreCase)); return AddHeader(name, value); }
            public Request Build() => _request.UrlString != null ? _request : throw new Java.Lang.IllegalStateException("url == null");
        }
    }

    public abstract class RequestBody : Java.Lang.Object
    {
        internal abstract byte[] Bytes { get; }
        internal abstract string ContentType { get; }
    }

    public sealed class FormBody : RequestBody
    {
        readonly List<(string, string)> _fields;
        FormBody(List<(string, string)> fields) => _fields = fields;

        internal override string ContentType => "application/x-www-form-urlencoded";
        internal override byte[] Bytes => System.Text.Encoding.UTF8.GetBytes(string.Join("&", _fields.Select(f => Uri.EscapeDataString(f.Item1) + "=" + Uri.EscapeDataString(f.Item2 ?? ""))));

        public class Builder : Java.Lang.Object
        {
            readonly List<(string, string)> _fields = new List<(string, string)>();
            public Builder Add(string name, string value) { _fields.Add((name, value)); return this; }
            public FormBody Build() => new FormBody(_fields);
        }
    }

    public class Response : Java.Lang.Object, IDisposable
    {
        readonly List<(string Key, string v)> _headers;
        readonly ResponseBody _body;

        internal Response(int code, List<(string, string)> headers, ResponseBody body)
        {
            Code = code;
            _headers = headers;
            _body = body;
        }

        public int Code { get; }
        public bool IsSuccessful => Code >= 200 && Code < 300;
        public bool IsRedirect => Code is 300 or 301 or 302 or 303 or 307 or 308;
        public string Header(string name) => _headers.LastOrDefault(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase)).v;
        public ResponseBody Body() => _body;
        public override void Dispose() => _body.Close();
    }

    public class ResponseBody : Java.Lang.Object
    {
        readonly Stream _stream;
        internal ResponseBody(Stream stream) => _stream = stream;
        public Stream ByteStream() => _stream;
        public string String() => new StreamReader(_stream).ReadToEnd();
        public void Close() => _stream.Dispose();
    }

    public interface ICookieJar : Android.Runtime.IJavaObject
    {
        IList<Cookie> LoadForRequest(HttpUrl url);
        void SaveFromResponse(HttpUrl url, IList<Cookie> cookies);
    }

    public sealed class HttpUrl : Java.Lang.Object
    {
        readonly Uri _uri;
        HttpUrl(Uri uri) => _uri = uri;
        public static HttpUrl Get(string url) => new HttpUrl(new Uri(url));
        public string Host() => _uri.Host;
        public string EncodedPath() => _uri.AbsolutePath;
        public bool IsHttps => _uri.Scheme == "https";
        public override string ToString() => _uri.ToString();
    }

    public sealed class Cookie : Java.Lang.Object
    {
        string _name, _value, _domain, _path;

        public string Name() => _name;
        public string Value() => _value;
        public string Domain() => _domain;
        public string Path() => _path;
        public override string ToString() => _name + "=" + _value;

        public static Cookie Parse(HttpUrl url, string setCookie)
        {
            var parts = setCookie.Split(';');
            var eq = parts[0].IndexOf('=');
            if (eq <= 0) return null;
            var cookie = new Cookie { _name = parts[0].Substring(0, eq).Trim(), _value = parts[0].Substring(eq + 1).Trim(), _domain = url.Host(), _path = "/" };
            foreach (var p in parts.Skip(1))
            {
                var kv = p.Split('=', 2);
                var key = kv[0].Trim().ToLowerInvariant();
                if (kv.Length == 2 && key == "domain") cookie._domain = kv[1].Trim().TrimStart('.');
                if (kv.Length == 2 && key == "path") cookie._path = kv[1].Trim();
            }
            return cookie;
        }
    }
}
