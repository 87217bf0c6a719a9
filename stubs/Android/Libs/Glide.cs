// Stand-in for Xamarin.Android.Glide (Bumptech.Glide) and glidex.forms (Android.Glide): a load puts the model it was given on the ImageView and tells the listeners.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Bumptech.Glide.Load;
using Bumptech.Glide.Load.Engine;
using Bumptech.Glide.Request;
using Bumptech.Glide.Request.Target;

namespace Bumptech.Glide
{
    public class Glide : Java.Lang.Object
    {
        static readonly Glide Instance = new Glide();
        public static Glide Get(Context context) => Instance;
        public void ClearDiskCache() { }
        public void ClearMemory() { }

        public static RequestManager With(Context context)
        {
            if (context is Android.App.Activity activity && activity.IsDestroyed)
                throw new Java.Lang.IllegalArgumentException("You cannot start a load for a destroyed activity");
            return new RequestManager();
        }

        public static RequestManager With(View view) => new RequestManager();
        public static RequestManager With(AndroidX.Fragment.App.Fragment fragment) => With(fragment.Context);
    }

    public class RequestManager : Java.Lang.Object
    {
        public RequestBuilder Load(string model) => new RequestBuilder(model);
        public RequestBuilder Load(Android.Net.Uri model) => new RequestBuilder(model);
        public RequestBuilder Load(Java.Lang.Integer model) => new RequestBuilder(model);
        public RequestBuilder Load(Drawable model) => new RequestBuilder(model);
        public RequestBuilder Load(Bitmap model) => new RequestBuilder(model);
        public RequestBuilder Load(Java.Lang.Object model) => new RequestBuilder(model);

        public void Clear(View view)
        {
            view.SetTag(ViewTarget.GlideCustomViewTargetTag, null);
            if (view is ImageView image) image.SetImageDrawable(null);
        }
    }

    public class RequestBuilder : BaseRequestOptions
    {
        readonly object _model;
        readonly List<IRequestListener> _listeners = new List<IRequestListener>();
        RequestBuilder _error;

        internal RequestBuilder(object model) => _model = model;

        public RequestBuilder Listener(IRequestListener listener)
        {
            _listeners.Clear();
            return AddListener(listener);
        }

        public RequestBuilder AddListener(IRequestListener listener)
        {
            if (listener != null) _listeners.Add(listener);
            return this;
        }

        public RequestBuilder Apply(BaseRequestOptions options)
        {
            Merge(options);
            return this;
        }

        public RequestBuilder Error(RequestBuilder error)
        {
            _error = error;
            return this;
        }

        public RequestBuilder Transition(TransitionOptions options) => this;
        public new RequestBuilder Placeholder(int resourceId) => (RequestBuilder)base.Placeholder(resourceId);
        public new RequestBuilder Placeholder(Drawable drawable) => (RequestBuilder)base.Placeholder(drawable);
        public new RequestBuilder Error(int resourceId) => (RequestBuilder)base.Error(resourceId);
        public new RequestBuilder SkipMemoryCache(bool skip) => (RequestBuilder)base.SkipMemoryCache(skip);
        public new RequestBuilder CircleCrop() => (RequestBuilder)base.CircleCrop();
        public new RequestBuilder Override(int size) => (RequestBuilder)base.Override(size);
        public new RequestBuilder Override(int width, int height) => (RequestBuilder)base.Override(width, height);
        public new RequestBuilder Downsample(Load.Resource.Bitmap.DownsampleStrategy strategy) => (RequestBuilder)base.Downsample(strategy);
        public new RequestBuilder Format(DecodeFormat format) => (RequestBuilder)base.Format(format);

        public ViewTarget Into(ImageView view)
        {
            var target = new ViewTarget(view);
            var modelObject = _model as Java.Lang.Object ?? (_model is string s ? new Java.Lang.String(s) : null);
            view.SetTag(ViewTarget.GlideCustomViewTargetTag, new SingleRequest(_model));
            if (_model == null || _model is string { Length: 0 })
            {
                var error = new GlideException("Received null model");
                foreach (var l in _listeners)
                    if (l.OnLoadFailed(error, modelObject, target, true)) return target;
                if (_error != null) return _error.Into(view);
                if (ErrorId != 0) view.SetImageResource(ErrorId);
                else if (ErrorDrawable != null) view.SetImageDrawable(ErrorDrawable);
                else view.SetImageDrawable(null);
                return target;
            }
            if (PlaceholderId != 0) view.SetImageResource(PlaceholderId);
            else if (PlaceholderDrawable != null) view.SetImageDrawable(PlaceholderDrawable);
            switch (_model)
            {
                case string url when !url.StartsWith("http", StringComparison.OrdinalIgnoreCase): view.SetImageURI(Android.Net.Uri.Parse(url)); break;
                case Android.Net.Uri uri: view.SetImageURI(uri); break;
                case Java.Lang.Integer id: view.SetImageResource(id.IntValue()); break;
                case Drawable d: view.SetImageDrawable(d); break;
                case Bitmap b: view.SetImageBitmap(b); break;
            }
            foreach (var l in _listeners)
                if (l.OnResourceReady(view.Drawable, modelObject, target, DataSource.RemoteOrLocal, true)) break;
            return target;
        }
    }

    public abstract class TransitionOptions : Java.Lang.Object
    {
    }
}

namespace Bumptech.Glide.Request
{
    public interface IRequestListener : Android.Runtime.IJavaObject
    {
        bool OnLoadFailed(GlideException p0, Java.Lang.Object p1, ITarget p2, bool p3);
        bool OnResourceReady(Java.Lang.Object p0, Java.Lang.Object p1, ITarget p2, DataSource p3, bool p4);
    }

    public abstract class BaseRequestOptions : Java.Lang.Object
    {
        internal int PlaceholderId, ErrorId, Width = -1, Height = -1;
        internal Drawable PlaceholderDrawable, ErrorDrawable;
        internal bool SkipCache, Circle, NoTransform;
        internal Load.Resource.Bitmap.DownsampleStrategy Strategy;
        internal DecodeFormat DecodeFormat;

        public BaseRequestOptions Placeholder(int resourceId) { PlaceholderId = resourceId; return this; }
        public BaseRequestOptions Placeholder(Drawable drawable) { PlaceholderDrawable = drawable; return this; }
        public BaseRequestOptions Error(int resourceId) { ErrorId = resourceId; return this; }
        public BaseRequestOptions SkipMemoryCache(bool skip) { SkipCache = skip; return this; }
        public BaseRequestOptions CircleCrop() { Circle = true; return this; }
        public BaseRequestOptions Override(int size) => Override(size, size);
        public BaseRequestOptions Override(int width, int height) { Width = width; Height = height; return this; }
        public BaseRequestOptions Downsample(Load.Resource.Bitmap.DownsampleStrategy strategy) { Strategy = strategy; return this; }
        public BaseRequestOptions Format(DecodeFormat format) { DecodeFormat = format; return this; }

        internal void Merge(BaseRequestOptions o)
        {
            if (o.PlaceholderId != 0) PlaceholderId = o.PlaceholderId;
            if (o.ErrorId != 0) ErrorId = o.ErrorId;
            if (o.Width != -1) (Width, Height) = (o.Width, o.Height);
            PlaceholderDrawable = o.PlaceholderDrawable ?? PlaceholderDrawable;
            ErrorDrawable = o.ErrorDrawable ?? ErrorDrawable;
            SkipCache |= o.SkipCache;
            Circle |= o.Circle;
            NoTransform |= o.NoTransform;
            Strategy = o.Strategy ?? Strategy;
            DecodeFormat = o.DecodeFormat ?? DecodeFormat;
        }
    }

    public sealed class SingleRequest : Java.Lang.Object
    {
        internal SingleRequest(object model) => Model = model;
        public object Model { get; }
    }

    public class RequestOptions : BaseRequestOptions
    {
        public static RequestOptions NoTransformation() => new RequestOptions { NoTransform = true };
        public new RequestOptions Override(int width, int height) => (RequestOptions)base.Override(width, height);
    }
}

namespace Bumptech.Glide.Request.Target
{
    public interface ITarget : Android.Runtime.IJavaObject
    {
    }

    public class ViewTarget : Java.Lang.Object, ITarget
    {
        public const int GlideCustomViewTargetTag = 0x7f0a0143;
        public ViewTarget(View view) => View = view;
        public View View { get; }
        public SingleRequest Request => View.GetTag(GlideCustomViewTargetTag) as SingleRequest;
    }
}

namespace Bumptech.Glide.Request.Transition
{
    public interface ITransition : Android.Runtime.IJavaObject
    {
    }
}

namespace Bumptech.Glide.Load
{
    public sealed class DataSource : Java.Lang.Object
    {
        public static readonly DataSource Local = new DataSource(), Remote = new DataSource(), DataDiskCache = new DataSource(), ResourceDiskCache = new DataSource(), MemoryCache = new DataSource();
        internal static DataSource RemoteOrLocal => Remote;
    }

    public sealed class DecodeFormat : Java.Lang.Object
    {
        public static readonly DecodeFormat PreferArgb8888 = new DecodeFormat(), PreferRgb565 = new DecodeFormat();
    }
}

namespace Bumptech.Glide.Load.Engine
{
    public class GlideException : Java.Lang.Exception
    {
        public GlideException(string message) : base(message) { }
    }
}

namespace Bumptech.Glide.Load.Resource.Bitmap
{
    public class DownsampleStrategy : Java.Lang.Object
    {
        public static readonly DownsampleStrategy AtMost = new DownsampleStrategy(), AtLeast = new DownsampleStrategy(), CenterInside = new DownsampleStrategy(), FitCenter = new DownsampleStrategy(), None = new DownsampleStrategy();
    }
}

namespace Bumptech.Glide.Load.Resource.Drawable
{
    public class DrawableTransitionOptions : TransitionOptions
    {
        public int Duration { get; private set; }
        public static DrawableTransitionOptions WithCrossFade(int duration) => new DrawableTransitionOptions { Duration = duration };
    }
}

namespace Android.Glide
{
    public interface IGlideHandler
    {
        bool Build(ImageView imageView, Xamarin.Forms.ImageSource source, Bumptech.Glide.RequestBuilder builder, CancellationToken token);
    }

    public static class Forms
    {
        public static Android.App.Activity Activity { get; private set; }
        public static IGlideHandler GlideHandler { get; private set; }
        public static bool IsDebugEnabled { get; private set; }

        public static void Init(Android.App.Activity activity, IGlideHandler handler = null, bool debug = false)
        {
            Activity = activity;
            GlideHandler = handler;
            IsDebugEnabled = debug;
        }
    }
}
