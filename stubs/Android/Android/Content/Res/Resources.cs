// Stand-in for Mono.Android's Android.Content.Res: Resources reads the app's resource files (values/*.xml, layout/*.xml) through the generated Resource classes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2, Square = 3 }

    public class Configuration : Java.Lang.Object
    {
        public Configuration() { }
        public Configuration(Configuration o) { Orientation = o.Orientation; Locale = o.Locale; FontScale = o.FontScale; ScreenWidthDp = o.ScreenWidthDp; ScreenHeightDp = o.ScreenHeightDp; SmallestScreenWidthDp = o.SmallestScreenWidthDp; DensityDpi = o.DensityDpi; }
        public Orientation Orientation { get; set; } = Orientation.Portrait;
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
        public float FontScale { get; set; } = 1f;
        public int ScreenWidthDp { get; set; } = 360;
        public int ScreenHeightDp { get; set; } = 640;
        public int SmallestScreenWidthDp { get; set; } = 360;
        public int DensityDpi { get; set; } = 480;
        public void SetLocale(Java.Util.Locale locale) => Locale = locale;
        public Android.Views.LayoutDirection LayoutDirection { get; private set; }
        public void SetLayoutDirection(Java.Util.Locale locale) => LayoutDirection = locale != null && new System.Globalization.CultureInfo(locale.Language).TextInfo.IsRightToLeft ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr;
    }

    public class Resources : Java.Lang.Object
    {
        public static Resources System { get; } = new Resources();
        public static List<string> SearchPaths { get; } = new List<string> { Path.Combine(AppContext.BaseDirectory, "Resources") };
        static readonly List<Type> classes = new List<Type>();
        static Dictionary<string, XElement> values;
        static string valuesFor;
        static readonly Dictionary<Assembly, Type> byAssembly = new Dictionary<Assembly, Type>();
        static readonly Dictionary<Type, Dictionary<int, (string kind, string name)>> names = new Dictionary<Type, Dictionary<int, (string, string)>>();
        static int registered;
        static bool scanned;

        public static void RegisterResourceClass(Type resource)
        {
            lock (classes)
            {
                if (classes.Remove(resource)) registered--;
                classes.Insert(registered++, resource);
                byAssembly.TryAdd(resource.Assembly, resource);
            }
        }

        static void Discover(Assembly a)
        {
            if (a.IsDynamic || a == typeof(Resources).Assembly) return;
            Type[] ts;
            try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(t => t != null).ToArray(); } catch (Exception) { return; }
            lock (classes)
                foreach (var t in ts)
                    if (t.Name == "Resource" && t.IsClass && t.GetNestedType("Id") != null && !classes.Contains(t)) { classes.Add(t); byAssembly.TryAdd(a, t); }
        }

        // The Resource classes, the one of the calling code's assembly first: each project numbers its own resources.
        static Type[] Classes()
        {
            if (!scanned)
            {
                scanned = true;
                AppDomain.CurrentDomain.AssemblyLoad += (s, e) => Discover(e.LoadedAssembly);
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) Discover(a);
            }
            Type caller = null;
            foreach (var f in new System.Diagnostics.StackTrace(2, false).GetFrames())
            {
                var asm = f.GetMethod()?.DeclaringType?.Assembly;
                if (asm != null && asm != typeof(Resources).Assembly) lock (classes) if (byAssembly.TryGetValue(asm, out caller)) break;
            }
            lock (classes)
                return (caller == null ? classes : new[] { caller }.Concat(classes.Where(c => c != caller))).Concat(new[] { typeof(Android.Resource) }).ToArray();
        }

        public static string KindName(string kind) => kind switch
        {
            "anim" => "Animation", "attr" => "Attribute", "dimen" => "Dimension", "bool" => "Boolean",
            _ => char.ToUpperInvariant(kind[0]) + kind.Substring(1),
        };

        static Dictionary<int, (string kind, string name)> Names(Type t)
        {
            lock (names)
            {
                if (names.TryGetValue(t, out var d)) return d;
                d = new Dictionary<int, (string, string)>();
                foreach (var n in t.GetNestedTypes())
                    foreach (var f in n.GetFields(BindingFlags.Public | BindingFlags.Static))
                        if (f.FieldType == typeof(int)) d.TryAdd((int)f.GetValue(null), (n.Name, f.Name));
                return names[t] = d;
            }
        }

        public static bool TryGetName(int id, out string kind, out string name)
        {
            foreach (var t in Classes())
                if (Names(t).TryGetValue(id, out var r)) { kind = r.kind; name = r.name; return true; }
            kind = name = null;
            return false;
        }

        public static int IdOf(string kind, string name)
        {
            foreach (var t in Classes())
            {
                // The name as written first: ids may differ only in case (DrawerLayout, drawerLayout).
                var k = t.GetNestedType(KindName(kind));
                var f = k?.GetField(name, BindingFlags.Public | BindingFlags.Static) ?? k?.GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
                if (f != null && f.FieldType == typeof(int)) return (int)f.GetValue(null);
            }
            return 0;
        }

        public static string FindFile(string folder, string name)
        {
            foreach (var dir in SearchPaths.Where(Directory.Exists))
                foreach (var d in new[] { Path.Combine(dir, folder) }.Concat(Directory.GetDirectories(dir, folder + "-*").OrderBy(x => x)).Where(Directory.Exists))
                    foreach (var f in Directory.GetFiles(d))
                        if (string.Equals(Path.GetFileName(f).Split('.')[0], name, StringComparison.OrdinalIgnoreCase)) return f;
            return null;
        }

        static XElement Value(string kind, string name)
        {
            if (values == null || valuesFor != string.Join(";", SearchPaths))
            {
                var v = new Dictionary<string, XElement>(StringComparer.OrdinalIgnoreCase);
                foreach (var dir in SearchPaths.AsEnumerable().Reverse())
                    if (Directory.Exists(Path.Combine(dir, "values")))
                        foreach (var f in Directory.GetFiles(Path.Combine(dir, "values"), "*.xml"))
                            foreach (var e in XDocument.Load(f).Root.Elements())
                            {
                                var k = e.Name.LocalName == "item" ? (string)e.Attribute("type") : e.Name.LocalName.Replace("-array", "Array").Replace("integerArray", "array").Replace("stringArray", "array");
                                v[k + "/" + (string)e.Attribute("name")] = e;
                            }
                values = v;
                valuesFor = string.Join(";", SearchPaths);
            }
            return values.TryGetValue(kind + "/" + name, out var x) ? x : null;
        }

        // The value of an enum or flag attribute constant (values/attrs.xml), e.g. app:orientation="landscape".
        internal static int? AttrConstant(string attr, string constants)
        {
            Value("attr", attr);
            int? r = null;
            foreach (var c in constants.Split('|'))
            {
                var e = values.Values.SelectMany(v => v.DescendantsAndSelf("attr")).Where(a => (string)a.Attribute("name") == attr)
                    .SelectMany(a => a.Elements()).FirstOrDefault(x => (string)x.Attribute("name") == c.Trim());
                if (e == null) return null;
                var s = (string)e.Attribute("value");
                r = (r ?? 0) | (s.StartsWith("0x") ? Convert.ToInt32(s, 16) : int.Parse(s, CultureInfo.InvariantCulture));
            }
            return r;
        }

        XElement ValueOf(int id, string kind)
        {
            if (!TryGetName(id, out _, out var name)) throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            var e = Value(kind, name) ?? throw new NotFoundException(kind + "/" + name);
            var text = e.Value.Trim();
            return text.StartsWith("@") && !text.StartsWith("@null") ? Value(text.Substring(1, text.IndexOf('/') - 1).Replace("android:", ""), text.Substring(text.IndexOf('/') + 1)) ?? e : e;
        }

        public static string Unescape(string s) => Regex.Replace(s.Trim().Trim('"'), @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value);

        public static string Format(string format, object[] args)
        {
            int next = 0;
            var net = Regex.Replace(format.Replace("{", "{{").Replace("}", "}}"), @"%(?:(\d+)\$)?[-#+ 0,(]*\d*(?:\.(\d+))?([sdfx%])",
                m => m.Groups[3].Value == "%" ? "%" : "{" + (m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++) + (m.Groups[3].Value == "f" ? ":F" + (m.Groups[2].Success ? m.Groups[2].Value : "6") : "") + "}");
            return string.Format(CultureInfo.InvariantCulture, net, args);
        }

        public Resources() { }
        public Resources(Configuration config) { Configuration = new Configuration(config); }
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
        public Configuration Configuration { get; private set; } = new Configuration();
        public void UpdateConfiguration(Configuration config, DisplayMetrics metrics) => Configuration = config;

        public string GetString(int id) => Unescape(ValueOf(id, "string").Value);
        public string GetString(int id, params object[] args) => Format(GetString(id), args);
        public Java.Lang.ICharSequence GetText(int id) => new Java.Lang.String(GetString(id));
        public string[] GetStringArray(int id) => ValueOf(id, "array").Elements("item").Select(i => Unescape(i.Value.StartsWith("@string/") ? Value("string", i.Value.Substring(8))?.Value ?? "" : i.Value)).ToArray();
        public int GetInteger(int id) => int.Parse(ValueOf(id, "integer").Value.Trim(), CultureInfo.InvariantCulture);
        public bool GetBoolean(int id) => bool.Parse(ValueOf(id, "bool").Value.Trim());
        public float GetDimension(int id) => ParseDimension(ValueOf(id, "dimen").Value, DisplayMetrics);
        public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));
        public int GetDimensionPixelOffset(int id) => (int)GetDimension(id);
        public int GetColor(int id) => GetColor(id, null);
        public int GetColor(int id, Theme theme) => id == Android.Resource.Color.Transparent ? 0 : id == Android.Resource.Color.White ? -1 : id == Android.Resource.Color.Black ? unchecked((int)0xff000000) : ParseColor(ValueOf(id, "color").Value);
        public ColorStateList GetColorStateList(int id) => ColorStateList.ValueOf(new Graphics.Color(GetColor(id)));
        public Drawable GetDrawable(int id) => GetDrawable(id, null);
        public Drawable GetDrawable(int id, Theme theme)
        {
            if (!TryGetName(id, out var kind, out var name)) throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            if (kind == "Color") return new ColorDrawable(new Graphics.Color(GetColor(id)));
            var file = FindFile(kind.ToLowerInvariant(), name);
            var root = file != null && file.EndsWith(".xml") ? XDocument.Load(file).Root : null;
            var d = root?.Name.LocalName is "transition" or "layer-list" ? Layers(root, theme)
                : file != null && !file.EndsWith(".xml") && Graphics.BitmapFactory.DecodeFile(file) is Graphics.Bitmap b ? new BitmapDrawable(this, b) : new Drawable();
            d.ResourceId = id;
            d.ResourceName = name;
            return d;
        }
        // A <transition> or <layer-list> drawable: its items' drawables, one layer each.
        LayerDrawable Layers(XElement root, Theme theme)
        {
            var layers = root.Elements("item").Select(e => e.Attributes().FirstOrDefault(a => a.Name.LocalName == "drawable")?.Value is string r && r.StartsWith("@")
                && IdOf(r.Substring(1, r.IndexOf('/') - 1), r.Substring(r.IndexOf('/') + 1)) is int rid && rid != 0 ? GetDrawable(rid, theme) : new Drawable()).ToArray();
            return root.Name.LocalName == "transition" ? new TransitionDrawable(layers) : new LayerDrawable(layers);
        }
        public int GetIdentifier(string name, string defType, string defPackage) => IdOf(defType, name);
        public string GetResourceEntryName(int id) => TryGetName(id, out _, out var n) ? n : throw new NotFoundException(id.ToString());
        public Theme NewTheme() => new Theme(this);

        public static int ParseColor(string s)
        {
            s = s.Trim();
            if (s.StartsWith("@")) { var r = s.Substring(s.IndexOf('/') + 1); return ParseColor(Value("color", r)?.Value ?? (r == "white" ? "#ffffff" : r == "black" ? "#000000" : "#00000000")); }
            s = s.TrimStart('#');
            if (s.Length <= 4) s = string.Concat(s.Select(c => new string(c, 2)));
            var v = uint.Parse(s, NumberStyles.HexNumber);
            return (int)(s.Length == 6 ? v | 0xff000000 : v);
        }

        public static float ParseDimension(string s, DisplayMetrics m)
        {
            var x = Regex.Match(s.Trim(), @"^(-?[\d.]+)\s*([a-z]*)$");
            if (!x.Success) return 0;
            var v = float.Parse(x.Groups[1].Value, CultureInfo.InvariantCulture);
            return x.Groups[2].Value switch { "dp" or "dip" => v * m.Density, "sp" => v * m.ScaledDensity, "pt" => v * m.Xdpi / 72, _ => v };
        }

        internal static XElement Lookup(string kind, string name) => Value(kind, name);

        public class Theme : Java.Lang.Object
        {
            internal Theme(Resources r) { Resources = r; }
            public Resources Resources { get; }
            public bool ResolveAttribute(int resid, Android.Util.TypedValue outValue, bool resolveRefs)
            {
                if (resid != Android.Resource.Attribute.ActionBarSize) return false;
                outValue.Type = 5;
                outValue.Data = (56 << 8) | 1;
                return true;
            }
            public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(null, attrs);
            public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(set, attrs);
            public void ApplyStyle(int resId, bool force) { }
        }

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException() { }
            public NotFoundException(string message) : base(message) { }
        }
    }

    public class TypedArray : Java.Lang.Object
    {
        readonly IAttributeSet set;
        readonly int[] attrs;
        public TypedArray(IAttributeSet set, int[] attrs) { this.set = set; this.attrs = attrs ?? new int[0]; }
        public int Length() => attrs.Length;
        string Raw(int index)
        {
            if (set == null || index < 0 || index >= attrs.Length || !Resources.TryGetName(attrs[index], out _, out var name)) return null;
            return set.GetAttributeValue(null, name);
        }
        public bool HasValue(int index) => Raw(index) != null;
        public string GetString(int index)
        {
            var r = Raw(index);
            return r != null && r.StartsWith("@string/") ? Resources.Unescape(Resources.Lookup("string", r.Substring(8))?.Value ?? "") : r;
        }
        public Java.Lang.ICharSequence GetText(int index) => GetString(index) is string s ? new Java.Lang.String(s) : null;
        public bool GetBoolean(int index, bool def) => bool.TryParse(Raw(index), out var b) ? b : def;
        public int GetInt(int index, int def) => Raw(index) is string s ? int.TryParse(s, out var i) ? i : Resources.TryGetName(attrs[index], out _, out var n) ? Resources.AttrConstant(n, s) ?? def : def : def;
        public int GetInteger(int index, int def) => GetInt(index, def);
        public float GetFloat(int index, float def) => float.TryParse(Raw(index), NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : def;
        public int GetColor(int index, int def) => Raw(index) is string s ? Resources.ParseColor(s) : def;
        public float GetDimension(int index, float def) => Raw(index) is string s ? Dim(s) : def;
        public int GetDimensionPixelSize(int index, int def) => Raw(index) is string s ? (int)Math.Round(Dim(s)) : def;
        public int GetDimensionPixelOffset(int index, int def) => Raw(index) is string s ? (int)Dim(s) : def;
        static float Dim(string s) => s.StartsWith("@") ? Resources.ParseDimension(Resources.Lookup("dimen", s.Substring(s.IndexOf('/') + 1))?.Value ?? "0", Resources.System.DisplayMetrics) : Resources.ParseDimension(s, Resources.System.DisplayMetrics);
        public int GetResourceId(int index, int def) => Raw(index) is string s && s.StartsWith("@") ? Resources.IdOf(s.Substring(1, s.IndexOf('/') - 1).TrimStart('+'), s.Substring(s.IndexOf('/') + 1)) : def;
        public Drawable GetDrawable(int index) => GetResourceId(index, 0) is int id && id != 0 ? Resources.System.GetDrawable(id) : null;
        public void Recycle() { }
    }

    public class AssetManager : Java.Lang.Object
    {
        public static List<string> SearchPaths { get; } = new List<string> { Path.Combine(AppContext.BaseDirectory, "Assets") };
        public Stream Open(string fileName)
        {
            foreach (var d in SearchPaths) { var f = Path.Combine(d, fileName); if (File.Exists(f)) return File.OpenRead(f); }
            throw new Java.IO.FileNotFoundException(fileName);
        }
        public string[] List(string path)
        {
            var r = new List<string>();
            foreach (var d in SearchPaths) if (Directory.Exists(Path.Combine(d, path))) r.AddRange(Directory.GetFileSystemEntries(Path.Combine(d, path)).Select(Path.GetFileName));
            return r.ToArray();
        }
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors) { States = states; Colors = colors; }
        public int[][] States { get; }
        public int[] Colors { get; }
        public int DefaultColor => Colors.Length > 0 ? Colors[Colors.Length - 1] : 0;
        public int GetColorForState(int[] stateSet, int defaultColor)
        {
            for (int i = 0; i < States.Length; i++)
                if (States[i].All(s => s < 0 ? !stateSet.Contains(-s) : stateSet.Contains(s))) return Colors[i];
            return defaultColor;
        }
        public static ColorStateList ValueOf(Graphics.Color color) => new ColorStateList(new[] { new int[0] }, new[] { color.ToArgb() });
    }
}
