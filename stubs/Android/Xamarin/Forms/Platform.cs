// Stand-in for Xamarin.Forms.Platform.Android (Xamarin.Forms 5): Forms.Init (with the alert and action sheet popups), renderers that build native views for Forms elements, effects, page fragments, colour and size helpers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using AColor = Android.Graphics.Color;
using AView = Android.Views.View;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }
        [Obsolete("Context is obsolete as of version 2.5. Please use a local context instead.")]
        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            if (IsInitialized) return;
            IsInitialized = true;
            Device.PlatformServices = new AndroidPlatformServices(activity);
            Device.Info = new AndroidDeviceInfo(activity);
            Device.SetIdiom(TargetIdiom.Phone);
            // As on a device, every assembly the app ships is there for Forms to search (XAML
            // namespaces, renderers, dependencies), not only those the runtime has loaded so far.
            foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try { Assembly.Load(AssemblyName.GetAssemblyName(file)); }
                catch (BadImageFormatException) { }
            }
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute), typeof(ExportCellAttribute), typeof(ExportImageSourceHandlerAttribute) });
            MessagingCenter.Subscribe<Page, AlertArguments>(Popups, Page.AlertSignalName, (page, a) => Alert(activity, a));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Popups, Page.ActionSheetSignalName, (page, a) => ActionSheet(activity, a));
        }

        // The platform's popups for DisplayAlert and DisplayActionSheet: alert dialogs whose buttons answer the page.
        static readonly object Popups = new object();

        static void Alert(Context context, AlertArguments a)
        {
            var builder = new global::Android.App.AlertDialog.Builder(Xamarin.Essentials.Platform.CurrentActivity ?? context).SetTitle(a.Title).SetMessage(a.Message);
            if (a.Accept != null) builder.SetPositiveButton(a.Accept, (s, e) => a.SetResult(true));
            builder.SetNegativeButton(a.Cancel, (s, e) => a.SetResult(false));
            var dialog = builder.Create();
            dialog.CancelEvent += (s, e) => a.SetResult(false);
            dialog.Show();
        }

        static void ActionSheet(Context context, ActionSheetArguments a)
        {
            var items = a.Buttons.Where(b => b != null).ToArray();
            var builder = new global::Android.App.AlertDialog.Builder(Xamarin.Essentials.Platform.CurrentActivity ?? context).SetTitle(a.Title).SetItems(items, (s, e) => a.SetResult(items[e.Which]));
            if (a.Cancel != null) builder.SetPositiveButton(a.Cancel, (s, e) => a.SetResult(a.Cancel));
            if (a.Destruction != null) builder.SetNegativeButton(a.Destruction, (s, e) => a.SetResult(a.Destruction));
            var dialog = builder.Create();
            dialog.CancelEvent += (s, e) => a.SetResult(a.Cancel);
            dialog.Show();
        }

        sealed class AndroidDeviceInfo : DeviceInfo
        {
            readonly Context _context;
            public AndroidDeviceInfo(Context context) => _context = context;
            global::Android.Util.DisplayMetrics Metrics => _context.Resources.DisplayMetrics;
            public override Size PixelScreenSize => new Size(Metrics.WidthPixels, Metrics.HeightPixels);
            public override Size ScaledScreenSize => new Size(Metrics.WidthPixels / Metrics.Density, Metrics.HeightPixels / Metrics.Density);
            public override double ScalingFactor => Metrics.Density;
        }

        sealed class AndroidPlatformServices : IPlatformServices
        {
            readonly Context _context;
            public AndroidPlatformServices(Context context) => _context = context;

            public bool IsInvokeRequired => Looper.MainLooper != Looper.MyLooper();
            public string RuntimePlatform => Device.Android;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public void BeginInvokeOnMainThread(Action action) => new Handler(Looper.MainLooper).Post(action);
            public Ticker CreateTicker() => new HandlerTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);
            public string GetMD5Hash(string input) => string.Concat(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
            public Color GetNamedColor(string name) => Color.Default;
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(view.WidthRequest, view.HeightRequest));
            public IIsolatedStorageFile GetUserStoreForApplication() => new IsolatedStorage(_context.FilesDir.AbsolutePath);
            public void OpenUriAction(Uri uri) => _context.StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(uri.ToString())).AddFlags(ActivityFlags.NewTask));
            public void QuitApplication() { }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
            {
                NamedSize.Micro => 10,
                NamedSize.Small => 14,
                NamedSize.Medium => 17,
                NamedSize.Large => 22,
                NamedSize.Body => 16,
                NamedSize.Caption => 12,
                NamedSize.Header => 96,
                NamedSize.Subtitle => 16,
                NamedSize.Title => 24,
                _ => 14,
            };

            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                using var client = new HttpClient();
                var response = await client.GetAsync(uri, cancellationToken);
                return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync() : null;
            }

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                var handler = new Handler(Looper.MainLooper);
                void Tick()
                {
                    if (callback()) handler.PostDelayed(Tick, (long)interval.TotalMilliseconds);
                }
                handler.PostDelayed(Tick, (long)interval.TotalMilliseconds);
            }
        }

        sealed class HandlerTicker : Ticker
        {
            readonly Handler _handler = new Handler(Looper.MainLooper);
            readonly DateTime _start = DateTime.UtcNow;
            bool _enabled;

            protected override void EnableTimer()
            {
                _enabled = true;
                _handler.PostDelayed(Tick, 16);
            }

            protected override void DisableTimer() => _enabled = false;

            void Tick()
            {
                if (!_enabled) return;
                SendSignals((long)(DateTime.UtcNow - _start).TotalMilliseconds);
                if (_enabled) _handler.PostDelayed(Tick, 16);
            }
        }

        sealed class IsolatedStorage : IIsolatedStorageFile
        {
            readonly string _root;
            public IsolatedStorage(string root) => _root = root;
            string P(string path) => System.IO.Path.Combine(_root, path);
            public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(P(path)); return Task.CompletedTask; }
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(P(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(P(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult((DateTimeOffset)File.GetLastWriteTimeUtc(P(path)));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(P(path), mode, access));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(P(path), mode, access, share));
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
        public ExportRendererAttribute(Type handler, Type target, Type[] supportedVisuals) : base(handler, target, supportedVisuals) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportCellAttribute : HandlerAttribute
    {
        public ExportCellAttribute(Type handler, Type target) : base(handler, target) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportImageSourceHandlerAttribute : HandlerAttribute
    {
        public ExportImageSourceHandlerAttribute(Type handler, Type target) : base(handler, target) { }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public interface IVisualElementRenderer : IRegisterable, IDisposable
    {
        VisualElement Element { get; }
        AView View { get; }
        event EventHandler<VisualElementChangedEventArgs> ElementChanged;
        void SetElement(VisualElement element);
        void UpdateLayout();
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
    {
        public VisualElementChangedEventArgs(VisualElement oldElement, VisualElement newElement) : base(oldElement, newElement) { }
    }

    internal static class Platform
    {
        // As Forms' own platforms: an element with a renderer is platform-enabled (its queued alerts and actions run then).
        public static readonly BindableProperty RendererProperty = BindableProperty.CreateAttached("Renderer", typeof(IVisualElementRenderer), typeof(Platform), default(IVisualElementRenderer),
            propertyChanged: (bindable, oldValue, newValue) => ((VisualElement)bindable).IsPlatformEnabled = newValue != null);

        public static IVisualElementRenderer GetRenderer(VisualElement bindable) => (IVisualElementRenderer)bindable.GetValue(RendererProperty);
        public static void SetRenderer(VisualElement bindable, IVisualElementRenderer value) => bindable.SetValue(RendererProperty, value);

        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, context) ?? DefaultRenderer(element, context);
            renderer.SetElement(element);
            return renderer;
        }

        static IVisualElementRenderer DefaultRenderer(VisualElement element, Context context) => element switch
        {
            Label => new LabelRenderer(context),
            Entry => new EntryRenderer(context),
            Editor => new EditorRenderer(context),
            Image => new FastRenderers.ImageRenderer(context),
            Xamarin.Forms.WebView => new WebViewRenderer(context),
            _ => new DefaultRenderer(context),
        };
    }

    public class DefaultRenderer : VisualElementRenderer<VisualElement>
    {
        public DefaultRenderer(Context context) : base(context) { }
    }

    public static class VisualElementExtensions
    {
        public static IVisualElementRenderer GetRenderer(this VisualElement self) => Platform.GetRenderer(self);
    }

    public static class ColorExtensions
    {
        public static AColor ToAndroid(this Color self) =>
            new AColor((byte)(byte.MaxValue * self.R), (byte)(byte.MaxValue * self.G), (byte)(byte.MaxValue * self.B), (byte)(byte.MaxValue * self.A));

        public static AColor ToAndroid(this Color self, Color defaultColor) => self.IsDefault ? defaultColor.ToAndroid() : self.ToAndroid();

        public static Color ToColor(this AColor color) => Color.FromUint((uint)color.ToArgb());
    }

    public static class ViewExtensions
    {
        public static void SetBackground(this AView view, global::Android.Graphics.Drawables.Drawable drawable) => view.Background = drawable;

        public static void EnsureId(this AView view)
        {
            if (view.Id <= 0) view.Id = AView.GenerateViewId();
        }
    }

    public static class ContextExtensions
    {
        public static float ToPixels(this Context self, double dp) => (float)Math.Ceiling(dp * self.Resources.DisplayMetrics.Density);
        public static double FromPixels(this Context self, double pixels) => pixels / self.Resources.DisplayMetrics.Density;
        public static global::Android.App.Activity GetActivity(this Context self)
        {
            for (var context = self; context != null; context = (context as ContextWrapper)?.BaseContext)
                if (context is global::Android.App.Activity activity)
                    return activity;
            return null;
        }
    }

    public static class PageExtensions
    {
        public static AndroidX.Fragment.App.Fragment CreateSupportFragment(this ContentPage view, Context context)
        {
            if (view.Parent == null && Application.Current != null) view.Parent = Application.Current;
            return new EmbeddedSupportFragment(view);
        }

        sealed class EmbeddedSupportFragment : AndroidX.Fragment.App.Fragment
        {
            readonly ContentPage _page;
            IVisualElementRenderer _renderer;

            public EmbeddedSupportFragment(ContentPage page) => _page = page;

            public override AView OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                _renderer = Platform.CreateRendererWithContext(_page, Context);
                return _renderer.View;
            }

            public override void OnResume()
            {
                base.OnResume();
                ((IPageController)_page).SendAppearing();
            }

            public override void OnPause()
            {
                ((IPageController)_page).SendDisappearing();
                base.OnPause();
            }

            public override void OnDestroyView()
            {
                _renderer?.Dispose();
                _renderer = null;
                base.OnDestroyView();
            }
        }
    }

    public static class FontExtensions
    {
        static global::Android.Graphics.Typeface ToTypeface(IFontElement self)
        {
            var style = (self.FontAttributes & FontAttributes.Bold) != 0
                ? (self.FontAttributes & FontAttributes.Italic) != 0 ? global::Android.Graphics.TypefaceStyle.BoldItalic : global::Android.Graphics.TypefaceStyle.Bold
                : (self.FontAttributes & FontAttributes.Italic) != 0 ? global::Android.Graphics.TypefaceStyle.Italic : global::Android.Graphics.TypefaceStyle.Normal;
            return string.IsNullOrEmpty(self.FontFamily) ? global::Android.Graphics.Typeface.Create(global::Android.Graphics.Typeface.Default, style) : global::Android.Graphics.Typeface.Create(self.FontFamily, style);
        }
    }

    public class VisualElementRenderer<TElement> : FormsViewGroup, IVisualElementRenderer, IEffectControlProvider where TElement : VisualElement
    {
        readonly List<IVisualElementRenderer> _children = new List<IVisualElementRenderer>();

        public VisualElementRenderer(Context context) : base(context) { }

        public TElement Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        public AView View => this;
        public event EventHandler<VisualElementChangedEventArgs> ElementChanged;

        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        public void SetElement(TElement element)
        {
            var old = Element;
            if (old != null)
            {
                old.PropertyChanged -= OnElementPropertyChanged;
                old.ChildAdded -= OnChildAdded;
                old.ChildRemoved -= OnChildRemoved;
                if (Platform.GetRenderer(old) == this) Platform.SetRenderer(old, null);
                old.EffectControlProvider = null;
            }
            Element = element;
            if (element != null)
            {
                Platform.SetRenderer(element, this);
                element.PropertyChanged += OnElementPropertyChanged;
                element.ChildAdded += OnChildAdded;
                element.ChildRemoved += OnChildRemoved;
            }
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, element));
            if (element != null)
            {
                if (AutoPackage) Package();
                element.EffectControlProvider = this;
            }
        }

        protected bool AutoPackage { get; set; } = true;

        void Package()
        {
            foreach (var child in ((IElementController)Element).LogicalChildren.OfType<VisualElement>()) AddChildRenderer(child);
        }

        void AddChildRenderer(VisualElement child)
        {
            var renderer = Platform.CreateRendererWithContext(child, Context);
            _children.Add(renderer);
            AddView(renderer.View);
        }

        void OnChildAdded(object sender, ElementEventArgs e)
        {
            if (AutoPackage && e.Element is VisualElement child) AddChildRenderer(child);
        }

        void OnChildRemoved(object sender, ElementEventArgs e)
        {
            var renderer = _children.FirstOrDefault(r => r.Element == e.Element);
            if (renderer == null) return;
            _children.Remove(renderer);
            RemoveView(renderer.View);
            renderer.Dispose();
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
            ElementChanged?.Invoke(this, new VisualElementChangedEventArgs(e.OldElement, e.NewElement));
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == VisualElement.BackgroundColorProperty.PropertyName && !Element.BackgroundColor.IsDefault) SetBackgroundColor(Element.BackgroundColor.ToAndroid());
            else if (e.PropertyName == VisualElement.IsVisibleProperty.PropertyName) Visibility = Element.IsVisible ? ViewStates.Visible : ViewStates.Gone;
        }

        public void UpdateLayout() => RequestLayout();

        void IEffectControlProvider.RegisterEffect(Effect effect)
        {
            if (effect is PlatformEffect platformEffect) OnRegisterEffect(platformEffect);
        }

        protected virtual void OnRegisterEffect(PlatformEffect effect)
        {
            effect.SetContainer(this);
            effect.SetControl(GetControl());
        }

        internal virtual AView GetControl() => null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var child in _children) child.Dispose();
                _children.Clear();
                if (Element != null)
                {
                    Element.PropertyChanged -= OnElementPropertyChanged;
                    Element.ChildAdded -= OnChildAdded;
                    Element.ChildRemoved -= OnChildRemoved;
                    if (Platform.GetRenderer(Element) == this) Platform.SetRenderer(Element, null);
                }
            }
            base.Dispose(disposing);
        }
    }

    public class FormsViewGroup : ViewGroup
    {
        public FormsViewGroup(Context context) : base(context) { }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context) { }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            if (Control != null) RemoveView(Control);
            Control = control;
            AddView(control);
        }

        internal override AView GetControl() => Control;
    }

    public abstract class ViewRenderer : ViewRenderer<View, AView>
    {
        protected ViewRenderer(Context context) : base(context) { }
    }

    public abstract class PlatformEffect : PlatformEffect<ViewGroup, AView>
    {
    }

    public class FormsTextView : TextView
    {
        public FormsTextView(Context context) : base(context) { }
    }

    public class FormsEditText : EditText
    {
        public FormsEditText(Context context) : base(context) { }
    }

    public class FormsAppCompatEditText : EditText
    {
        public FormsAppCompatEditText(Context context) : base(context) { }
    }

    public class LabelRenderer : ViewRenderer<Label, TextView>
    {
        public LabelRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null) return;
            if (Control == null) SetNativeControl(new FormsTextView(Context));
            Update();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            Update();
        }

        void Update()
        {
            Control.Text = Element.Text ?? Element.FormattedText?.ToString();
            if (!Element.TextColor.IsDefault) Control.SetTextColor(Element.TextColor.ToAndroid());
        }
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null) return;
            if (Control == null)
            {
                SetNativeControl(new FormsEditText(Context));
                Control.TextChanged += (s, args) =>
                {
                    if (Element != null && Element.Text != Control.Text) ((IElementController)Element).SetValueFromRenderer(Entry.TextProperty, Control.Text);
                };
            }
            Update();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Entry.TextProperty.PropertyName || e.PropertyName == Entry.PlaceholderProperty.PropertyName) Update();
        }

        void Update()
        {
            if (Control.Text != Element.Text) Control.Text = Element.Text;
            Control.Hint = Element.Placeholder;
        }
    }

    public class EditorRenderer : ViewRenderer<Editor, FormsEditText>
    {
        public EditorRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null) return;
            if (Control == null)
            {
                SetNativeControl(new FormsEditText(Context));
                Control.TextChanged += (s, args) =>
                {
                    if (Element != null && Element.Text != Control.Text) ((IElementController)Element).SetValueFromRenderer(Editor.TextProperty, Control.Text);
                };
            }
            Update();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Editor.TextProperty.PropertyName || e.PropertyName == Editor.PlaceholderProperty.PropertyName) Update();
        }

        void Update()
        {
            if (Control.Text != Element.Text) Control.Text = Element.Text;
            Control.Hint = Element.Placeholder;
        }
    }

    public class WebViewRenderer : ViewRenderer<Xamarin.Forms.WebView, global::Android.Webkit.WebView>
    {
        public WebViewRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null) return;
            if (Control == null)
            {
                SetNativeControl(new global::Android.Webkit.WebView(Context));
                Control.SetWebViewClient(new FormsWebViewClient(this));
            }
            Load();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Xamarin.Forms.WebView.SourceProperty.PropertyName) Load();
        }

        void Load()
        {
            switch (Element.Source)
            {
                case UrlWebViewSource url when url.Url != null: Control.LoadUrl(url.Url); break;
                case HtmlWebViewSource html: Control.LoadDataWithBaseURL(html.BaseUrl, html.Html, "text/html", "UTF-8", null); break;
            }
        }
    }

    public class FormsWebViewClient : global::Android.Webkit.WebViewClient
    {
        readonly WebViewRenderer _renderer;

        public FormsWebViewClient(WebViewRenderer renderer) => _renderer = renderer;

        public override void OnPageStarted(global::Android.Webkit.WebView view, string url, global::Android.Graphics.Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);
            if (_renderer.Element is IWebViewController controller) controller.SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url));
        }

        public override void OnPageFinished(global::Android.Webkit.WebView view, string url)
        {
            base.OnPageFinished(view, url);
            if (_renderer.Element is IWebViewController controller) controller.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url, WebNavigationResult.Success));
        }
    }
}

namespace Xamarin.Forms.Platform.Android.FastRenderers
{
    public class ImageRenderer : ImageView, IVisualElementRenderer, IEffectControlProvider
    {
        public ImageRenderer(Context context) : base(context) { }

        protected ImageView Control => this;
        public Image Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        AView IVisualElementRenderer.View => this;
        public event EventHandler<VisualElementChangedEventArgs> ElementChanged;

        void IVisualElementRenderer.SetElement(VisualElement element)
        {
            var old = Element;
            if (old != null)
            {
                old.PropertyChanged -= OnElementPropertyChanged;
                if (Platform.GetRenderer(old) == this) Platform.SetRenderer(old, null);
                old.EffectControlProvider = null;
            }
            Element = (Image)element;
            if (Element != null)
            {
                Platform.SetRenderer(Element, this);
                Element.PropertyChanged += OnElementPropertyChanged;
            }
            OnElementChanged(new ElementChangedEventArgs<Image>(old, Element));
            if (Element != null) Element.EffectControlProvider = this;
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<Image> e)
        {
            if (e.NewElement != null) UpdateSource();
            ElementChanged?.Invoke(this, new VisualElementChangedEventArgs(e.OldElement, e.NewElement));
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Image.SourceProperty.PropertyName) UpdateSource();
        }

        void IVisualElementRenderer.UpdateLayout() => RequestLayout();

        void IEffectControlProvider.RegisterEffect(Effect effect)
        {
            if (effect is PlatformEffect platformEffect)
            {
                platformEffect.SetContainer(Parent as ViewGroup);
                platformEffect.SetControl(this);
            }
        }

        void UpdateSource()
        {
            var source = Element.Source;
            Bumptech.Glide.RequestBuilder builder = source switch
            {
                UriImageSource uri => Bumptech.Glide.Glide.With(Context).Load(uri.Uri?.ToString()),
                FileImageSource file => Bumptech.Glide.Glide.With(Context).Load(new Java.Lang.Integer(Context.Resources.GetIdentifier(System.IO.Path.GetFileNameWithoutExtension(file.File ?? ""), "drawable", Context.PackageName))),
                _ => null,
            };
            if (builder == null)
            {
                SetImageDrawable(null);
                return;
            }
            if (global::Android.Glide.Forms.GlideHandler?.Build(this, source, builder, CancellationToken.None) != true) builder.Into(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null)
            {
                Element.PropertyChanged -= OnElementPropertyChanged;
                if (Platform.GetRenderer(Element) == this) Platform.SetRenderer(Element, null);
            }
            base.Dispose(disposing);
        }
    }
}
