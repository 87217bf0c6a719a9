// Stand-in for Mono.Android's Android.Views.LayoutInflater: builds a view tree from the app's layout XML, found through the generated Resource classes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        public static readonly Dictionary<string, Type> ViewTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        protected LayoutInflater(Context context) { Context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public static LayoutInflater FromContext(Context context) => new LayoutInflater(context);
        public Context Context { get; }

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            if (!Resources.TryGetName(resource, out _, out var name)) throw new Resources.NotFoundException("Resource ID #0x" + resource.ToString("x"));
            var file = Resources.FindFile("layout", name) ?? throw new Resources.NotFoundException("layout/" + name + " in " + string.Join(";", Resources.SearchPaths));
            var xml = XDocument.Load(file).Root;
            if (xml.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                AddChildren(xml, root);
                return root;
            }
            var view = Create(xml, root);
            if (root != null && attachToRoot) { root.AddView(view, view.LayoutParameters); return root; }
            return view;
        }

        View Create(XElement e, ViewGroup parent)
        {
            var attrs = Attrs(e);
            var tag = e.Name.LocalName == "view" ? (string)e.Attribute("class") : e.Name.LocalName;
            var type = ViewType(tag) ?? throw new InflateException("Binary XML file: Error inflating class " + tag);
            var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            var view = (View)(ctor != null ? ctor.Invoke(new object[] { Context, attrs }) : Activator.CreateInstance(type, Context));
            Apply(view, attrs);
            view.LayoutParameters = parent != null ? parent.GenerateLayoutParams(attrs) : new ViewGroup.MarginLayoutParams(Context, attrs);
            if (view is ViewGroup g) AddChildren(e, g);
            view.FinishInflate();
            return view;
        }

        void AddChildren(XElement e, ViewGroup parent)
        {
            foreach (var c in e.Elements())
            {
                if (c.Name.LocalName == "include")
                {
                    var layout = (string)c.Attribute("layout");
                    var v = Inflate(Resources.IdOf("layout", layout.Substring(layout.IndexOf('/') + 1)), parent, false);
                    if (c.Attribute(AndroidNs + "id") is XAttribute id) SetId(v, id.Value);
                    if (c.Attribute(AndroidNs + "layout_width") != null) v.LayoutParameters = parent.GenerateLayoutParams(Attrs(c));
                    if (v != parent) parent.AddView(v, v.LayoutParameters);
                }
                else if (c.Name.LocalName != "requestFocus" && c.Name.LocalName != "tag")
                {
                    var v = Create(c, parent);
                    parent.AddView(v, v.LayoutParameters);
                }
            }
        }

        static Type ViewType(string tag)
        {
            lock (ViewTypes)
            {
                if (ViewTypes.TryGetValue(tag, out var t)) return t;
                var javaName = tag.Replace('.', '/');
                var candidates = tag.Contains('.') ? new[] { tag, tag.StartsWith("com.") ? tag.Substring(4) : tag } : new[] { "Android.Widget." + tag, "Android.Views." + tag, "Android.Webkit." + tag };
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (a.IsDynamic) continue;
                    Type[] ts;
                    try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException x) { ts = x.Types.Where(y => y != null).ToArray(); } catch (Exception) { continue; }
                    t = ts.FirstOrDefault(y => typeof(View).IsAssignableFrom(y) && (candidates.Any(c => string.Equals(y.FullName, c, StringComparison.OrdinalIgnoreCase))
                        || string.Equals(y.GetCustomAttribute<RegisterAttribute>(false)?.Name, javaName, StringComparison.OrdinalIgnoreCase)));
                    if (t != null) break;
                }
                if (t != null) ViewTypes[tag] = t;
                return t;
            }
        }

        public static IAttributeSet Attrs(XElement e) => new XmlAttributeSet(e.Attributes().Where(a => !a.IsNamespaceDeclaration).Select(a => new KeyValuePair<string, string>(a.Name.LocalName, a.Value)).ToList());

        public static int ResolveId(string value)
        {
            var name = value.Substring(value.IndexOf('/') + 1);
            var id = value.StartsWith("@android:") ? (int?)typeof(Android.Resource.Id).GetField(string.Concat(name.Split('_').Select(p => p.Length == 0 ? p : char.ToUpperInvariant(p[0]) + p.Substring(1))))?.GetValue(null) ?? 0 : Resources.IdOf("id", name);
            return id != 0 ? id : View.GenerateViewId();
        }

        static void SetId(View v, string value)
        {
            v.Id = ResolveId(value);
            if (!value.StartsWith("@android:")) v.IdName = value.Substring(value.IndexOf('/') + 1);
        }

        static string Str(View v, string value) => value != null && value.StartsWith("@string/") ? Resources.Unescape(Resources.Lookup("string", value.Substring(8))?.Value ?? "") : value;

        static void Apply(View v, IAttributeSet a)
        {
            string A(string n) => a.GetAttributeValue(null, n);
            if (A("id") is string id) SetId(v, id);
            switch (A("visibility")) { case "gone": v.Visibility = ViewStates.Gone; break; case "invisible": v.Visibility = ViewStates.Invisible; break; }
            if (A("tag") is string tag) v.Tag = Str(v, tag);
            if (A("contentDescription") is string cd) v.ContentDescription = Str(v, cd);
            if (A("enabled") == "false") v.Enabled = false;
            if (A("clickable") is string ck) v.Clickable = ck == "true";
            if (A("focusable") is string fo) v.Focusable = fo == "true";
            if (A("alpha") is string al) v.Alpha = float.Parse(al, System.Globalization.CultureInfo.InvariantCulture);
            if (A("background") is string bg && bg != "@null")
            {
                if (bg.StartsWith("#")) v.SetBackgroundColor(new Graphics.Color(Resources.ParseColor(bg)));
                else if (bg.StartsWith("@") && !bg.StartsWith("@android:") && Resources.IdOf(bg.Substring(1, bg.IndexOf('/') - 1), bg.Substring(bg.IndexOf('/') + 1)) is int bid && bid != 0) v.SetBackgroundResource(bid);
            }
            var p = A("padding") is string pd ? ViewGroup.LayoutParams.Dim(pd) : 0;
            int P(string n, int d) => A(n) is string s ? ViewGroup.LayoutParams.Dim(s) : d;
            int ph = P("paddingHorizontal", p), pv = P("paddingVertical", p);
            if (A("padding") != null || a.AttributeCount > 0 && Enumerable.Range(0, a.AttributeCount).Any(i => a.GetAttributeName(i).StartsWith("padding")))
                v.SetPadding(P("paddingStart", P("paddingLeft", ph)), P("paddingTop", pv), P("paddingEnd", P("paddingRight", ph)), P("paddingBottom", pv));
            if (v is Widget.TextView t)
            {
                if (A("text") is string text) t.Text = Str(v, text);
                if (A("hint") is string hint) t.Hint = Str(v, hint);
                if (A("imeOptions") is string ime) t.ImeOptions = ime switch { "actionSearch" => InputMethods.ImeAction.Search, "actionGo" => InputMethods.ImeAction.Go, "actionSend" => InputMethods.ImeAction.Send, "actionNext" => InputMethods.ImeAction.Next, "actionDone" => InputMethods.ImeAction.Done, _ => t.ImeOptions };
                if (A("textColor") is string tc && (tc.StartsWith("#") || tc.StartsWith("@color/"))) t.SetTextColor(new Graphics.Color(Resources.ParseColor(tc)));
                if (A("textSize") is string ts) t.SetTextSize(ComplexUnitType.Px, ViewGroup.LayoutParams.Dim(ts));
            }
            if (v is Widget.ImageView iv && (A("src") ?? A("srcCompat")) is string src && src.StartsWith("@") && !src.StartsWith("@android:") && src != "@null")
                iv.SetImageResource(Resources.IdOf(src.Substring(1, src.IndexOf('/') - 1), src.Substring(src.IndexOf('/') + 1)));
            if (v is Widget.LinearLayout ll && A("orientation") == "vertical") ll.Orientation = Widget.Orientation.Vertical;
            if (v is Google.Android.Material.BottomNavigation.BottomNavigationView bn && A("menu") is string menu && menu.StartsWith("@menu/"))
                bn.InflateMenu(Resources.IdOf("menu", menu.Substring(6)));
            if (v is Widget.CompoundButton cb && A("checked") == "true") cb.Checked = true;
        }

        sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
        {
            readonly List<KeyValuePair<string, string>> list;
            public XmlAttributeSet(List<KeyValuePair<string, string>> list) { this.list = list; }
            public int AttributeCount => list.Count;
            public string GetAttributeName(int index) => list[index].Key;
            public string GetAttributeValue(int index) => list[index].Value;
            public string GetAttributeValue(string ns, string name) { foreach (var kv in list) if (kv.Key == name) return kv.Value; return null; }
            public bool GetAttributeBooleanValue(string ns, string name, bool def) => bool.TryParse(GetAttributeValue(ns, name), out var b) ? b : def;
            public int GetAttributeIntValue(string ns, string name, int def) => int.TryParse(GetAttributeValue(ns, name), out var i) ? i : def;
            public float GetAttributeFloatValue(string ns, string name, float def) => float.TryParse(GetAttributeValue(ns, name), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : def;
            public int GetAttributeResourceValue(string ns, string name, int def) => GetAttributeValue(ns, name) is string s && s.StartsWith("@") ? Resources.IdOf(s.Substring(1, s.IndexOf('/') - 1).TrimStart('+'), s.Substring(s.IndexOf('/') + 1)) : def;
            public string IdAttribute => GetAttributeValue(null, "id");
            public int StyleAttribute => GetAttributeResourceValue(null, "style", 0);
        }
    }

    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message) { }
    }
}
