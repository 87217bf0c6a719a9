// Stand-in for Mono.Android's Java.Util, Java.IO, Java.Net, Java.Security and Javax.Crypto as the app calls them: locale, calendar, files, URL, a file-backed key store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Android.Runtime;

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        readonly CultureInfo culture;
        public Locale(string language) : this(language, "") { }
        public Locale(string language, string country)
        {
            Language = (language ?? "").ToLowerInvariant(); Country = (country ?? "").ToUpperInvariant();
            try { culture = new CultureInfo(Country == "" ? Language : Language + "-" + Country); } catch (CultureNotFoundException) { culture = CultureInfo.InvariantCulture; }
        }
        public static Locale Default { get; set; } = FromCulture(CultureInfo.CurrentCulture);
        public static Locale Us { get; } = new Locale("en", "US");
        public static Locale English { get; } = new Locale("en");
        static Locale FromCulture(CultureInfo c) { var p = c.Name.Split('-'); return new Locale(p[0] == "" ? "en" : p[0], p.Length > 1 ? p[1] : (p[0] == "" ? "GB" : "")); }
        public string Language { get; }
        public string Country { get; }
        public string DisplayCountry => Country == "" ? "" : (TryRegion()?.DisplayName ?? Country);
        public string DisplayLanguage => culture.Equals(CultureInfo.InvariantCulture) ? Language : culture.Parent.DisplayName == "" ? culture.DisplayName : culture.TwoLetterISOLanguageName == Language ? new CultureInfo(Language).DisplayName : culture.DisplayName;
        public string DisplayName => culture.DisplayName;
        RegionInfo TryRegion() { try { return new RegionInfo(Country); } catch (ArgumentException) { return null; } }
        public override string ToString() => Country == "" ? Language : Language + "_" + Country;
        public override bool Equals(object o) => o is Locale l && l.Language == Language && l.Country == Country;
        public override int GetHashCode() => ToString().GetHashCode();
    }

    public class Calendar : Java.Lang.Object
    {
        public static Calendar Instance => new Calendar();
        public DateTime Time { get; set; } = DateTime.UtcNow;
        public long TimeInMillis { get => new DateTimeOffset(Time).ToUnixTimeMilliseconds(); set => Time = DateTimeOffset.FromUnixTimeMilliseconds(value).UtcDateTime; }
    }

    public interface IEnumeration : IJavaObject
    {
        bool HasMoreElements { get; }
        Java.Lang.Object NextElement();
    }

    internal sealed class Enumeration : Java.Lang.Object, IEnumeration
    {
        readonly Queue<Java.Lang.Object> items;
        public Enumeration(IEnumerable<Java.Lang.Object> items) { this.items = new Queue<Java.Lang.Object>(items); }
        public bool HasMoreElements => items.Count > 0;
        public Java.Lang.Object NextElement() => items.Dequeue();
    }

}

namespace Java.Util.Concurrent
{
    public sealed class TimeUnit : Java.Lang.Object
    {
        TimeUnit(long ms) { Millis = ms; }
        public long Millis { get; }
        public static TimeUnit Milliseconds { get; } = new TimeUnit(1);
        public static TimeUnit Seconds { get; } = new TimeUnit(1000);
        public static TimeUnit Minutes { get; } = new TimeUnit(60000);
        public long ToMillis(long d) => d * Millis;
    }
}

namespace Java.Util.Concurrent
{
    public interface IScheduledExecutorService : IJavaObject { }
}

namespace Java.Util.Concurrent.Atomic
{
    public class AtomicBoolean : Java.Lang.Object
    {
        int v;
        public AtomicBoolean() { }
        public AtomicBoolean(bool value) { v = value ? 1 : 0; }
        public AtomicBoolean(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public bool Get() => System.Threading.Volatile.Read(ref v) != 0;
        public void Set(bool value) => System.Threading.Volatile.Write(ref v, value ? 1 : 0);
    }
}

namespace Org.Json
{
    public class JSONObject : Java.Lang.Object
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();
        public JSONObject() { }
        public JSONObject(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public JSONObject Put(string name, Java.Lang.Object value) { map[name] = value; return this; }
        public bool Has(string name) => map.ContainsKey(name);
        public int Length() => map.Count;
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public static readonly string Separator = "/";
        public File(string path) { Path = path; }
        public File(File parent, string child) : this(System.IO.Path.Combine(parent.Path, child)) { }
        public File(string parent, string child) : this(System.IO.Path.Combine(parent, child)) { }
        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string Name => System.IO.Path.GetFileName(Path);
        public string Parent => System.IO.Path.GetDirectoryName(Path);
        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);
        public bool IsDirectory => Directory.Exists(Path);
        public bool IsFile => System.IO.File.Exists(Path);
        public string[] List() => Directory.Exists(Path) ? Directory.GetFileSystemEntries(Path).Select(System.IO.Path.GetFileName).ToArray() : null;
        public long Length() => System.IO.File.Exists(Path) ? new FileInfo(Path).Length : 0;
        public bool Delete() { if (System.IO.File.Exists(Path)) { System.IO.File.Delete(Path); return true; } if (Directory.Exists(Path)) { Directory.Delete(Path); return true; } return false; }
        public override string ToString() => Path;
    }

    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }
        public FileNotFoundException(string message) : base(message) { }
    }
}

namespace Java.Net
{
    public class URL : Java.Lang.Object
    {
        public static HttpMessageHandler Handler { get; set; } = new HttpClientHandler();
        readonly string spec;
        public URL(string spec) { if (!System.Uri.TryCreate(spec, UriKind.Absolute, out _)) throw new MalformedURLException(spec); this.spec = spec; }
        public string Host => new System.Uri(spec).Host;
        public string Path => new System.Uri(spec).AbsolutePath;
        public URLConnection OpenConnection() => new URLConnection(spec);
        public override string ToString() => spec;
    }

    public class URLConnection : Java.Lang.Object
    {
        readonly string spec;
        internal URLConnection(string spec) { this.spec = spec; }
        protected URLConnection(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public Stream InputStream
        {
            get
            {
                using var client = new HttpClient(URL.Handler, false);
                var r = client.GetAsync(spec).GetAwaiter().GetResult();
                if (!r.IsSuccessStatusCode) throw new Java.IO.FileNotFoundException(spec);
                return new MemoryStream(r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult());
            }
        }
    }

    public abstract class HttpURLConnection : URLConnection
    {
        protected HttpURLConnection(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class MalformedURLException : Java.IO.IOException { public MalformedURLException(string message) : base(message) { } }
}

namespace Java.Security
{
    public interface IKey : IJavaObject
    {
        string Algorithm { get; }
        string Format { get; }
        byte[] GetEncoded();
    }

    public class KeyStore : Java.Lang.Object
    {
        readonly Dictionary<string, IEntry> entries = new Dictionary<string, IEntry>();
        KeyStore(string type) { Type = type; }
        public string Type { get; }
        public static string DefaultType => "BKS";
        public static KeyStore GetInstance(string type) => new KeyStore(type);
        static string Seal(char[] password) => Convert.ToBase64String(System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(new string(password ?? new char[0]))));

        public void Load(Stream stream, char[] password)
        {
            entries.Clear();
            if (stream == null) return;
            var r = new StreamReader(stream, Encoding.UTF8);
            if (r.ReadLine() != Seal(password)) throw new Java.IO.IOException("KeyStore integrity check failed.");
            for (string alias; (alias = r.ReadLine()) != null;)
            {
                var p = alias.Split('\t');
                entries[Encoding.UTF8.GetString(Convert.FromBase64String(p[0]))] = new SecretKeyEntry(new Javax.Crypto.Spec.SecretKeySpec(Convert.FromBase64String(p[2]), p[1]));
            }
        }

        public void Store(Stream stream, char[] password)
        {
            var w = new StreamWriter(stream, new UTF8Encoding(false));
            w.WriteLine(Seal(password));
            foreach (var kv in entries)
                if (kv.Value is SecretKeyEntry s)
                    w.WriteLine(Convert.ToBase64String(Encoding.UTF8.GetBytes(kv.Key)) + "\t" + s.SecretKey.Algorithm + "\t" + Convert.ToBase64String(s.SecretKey.GetEncoded()));
            w.Flush();
        }

        public Java.Util.IEnumeration Aliases() => new Java.Util.Enumeration(entries.Keys.Select(k => (Java.Lang.Object)new Java.Lang.String(k)).ToList());
        public int Size() => entries.Count;
        public IEntry GetEntry(string alias, IProtectionParameter protParam) => entries.TryGetValue(alias, out var e) ? e : null;
        public void SetEntry(string alias, IEntry entry, IProtectionParameter protParam) => entries[alias] = entry;
        public void DeleteEntry(string alias) => entries.Remove(alias);

        public interface IEntry : IJavaObject { }
        public interface IProtectionParameter : IJavaObject { }

        public class PasswordProtection : Java.Lang.Object, IProtectionParameter
        {
            readonly char[] password;
            public PasswordProtection(char[] password) { this.password = password; }
            public char[] GetPassword() => password;
        }

        public sealed class SecretKeyEntry : Java.Lang.Object, IEntry
        {
            public SecretKeyEntry(Javax.Crypto.ISecretKey secretKey) { SecretKey = secretKey; }
            public Javax.Crypto.ISecretKey SecretKey { get; }
        }
    }
}

namespace Javax.Crypto
{
    public interface ISecretKey : Java.Security.IKey { }
}

namespace Javax.Crypto.Spec
{
    public class SecretKeySpec : Java.Lang.Object, ISecretKey
    {
        readonly byte[] key;
        public SecretKeySpec(byte[] key, string algorithm) { this.key = (byte[])key.Clone(); Algorithm = algorithm; }
        public string Algorithm { get; }
        public string Format => "RAW";
        public byte[] GetEncoded() => (byte[])key.Clone();
    }
}
