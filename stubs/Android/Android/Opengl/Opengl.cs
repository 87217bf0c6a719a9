// Stand-in for Mono.Android's Android.Opengl and Javax.Microedition.Khronos: a GL surface view that drives its renderer on the UI queue; GL calls keep texture ids only (no GPU here).
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Javax.Microedition.Khronos.Egl;
using Javax.Microedition.Khronos.Opengles;

namespace Android.Graphics
{
    public enum Format { Unknown = 0, Rgba8888 = 1, Rgbx8888 = 2, Rgb888 = 3, Rgb565 = 4, Opaque = -1, Transparent = -2, Translucent = -3 }
}

namespace Android.Views
{
    public interface ISurfaceHolder : IJavaObject { void SetFormat(Format format); void SetFixedSize(int width, int height); }
    public class SurfaceView : View
    {
        public SurfaceView(Context context) : base(context) { }
        public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SurfaceView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ISurfaceHolder Holder { get; } = new SurfaceHolder();
        public void SetZOrderOnTop(bool onTop) { }
        sealed class SurfaceHolder : Java.Lang.Object, ISurfaceHolder
        {
            public Format Format { get; private set; }
            public void SetFormat(Format format) => Format = format;
            public void SetFixedSize(int width, int height) { }
        }
    }
}

namespace Android.Opengl
{
    public enum Rendermode { WhenDirty = 0, Continuously = 1 }

    public class GLSurfaceView : SurfaceView
    {
        IRenderer renderer;
        readonly GL gl = new GL();
        bool surface, paused;
        public GLSurfaceView(Context context) : base(context) { }
        public GLSurfaceView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected GLSurfaceView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Rendermode RenderMode { get; set; } = Rendermode.Continuously;
        public void SetRenderer(IRenderer renderer) => this.renderer = renderer;
        public void SetEGLConfigChooser(int redSize, int greenSize, int blueSize, int alphaSize, int depthSize, int stencilSize) { }
        public void RequestRender() => Post(Draw);
        public virtual void OnResume() { paused = false; }
        public virtual void OnPause() { paused = true; }
        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            if (renderer == null || w == 0 || h == 0) return;
            if (!surface) { surface = true; renderer.OnSurfaceCreated(gl, new EGLConfig()); }
            renderer.OnSurfaceChanged(gl, w, h);
            RequestRender();
        }
        void Draw() { if (surface && !paused) renderer?.OnDrawFrame(gl); }

        public interface IRenderer : IJavaObject
        {
            void OnDrawFrame(IGL10 gl);
            void OnSurfaceChanged(IGL10 gl, int width, int height);
            void OnSurfaceCreated(IGL10 gl, EGLConfig config);
        }

        sealed class GL : Java.Lang.Object, IGL10
        {
            int next;
            public void GlGenTextures(int n, int[] textures, int offset) { for (int i = 0; i < n; i++) textures[offset + i] = ++next; }
            public void GlDeleteTextures(int n, int[] textures, int offset) { }
            public void GlBindTexture(int target, int texture) { }
            public void GlTexParameterf(int target, int pname, float param) { }
        }
    }

    public static class GLUtils
    {
        public static void TexImage2D(int target, int level, Bitmap bitmap, int border) { }
    }
}

namespace Javax.Microedition.Khronos.Egl
{
    public class EGLConfig : Java.Lang.Object { }
}

namespace Javax.Microedition.Khronos.Opengles
{
    public interface IGL10 : IJavaObject
    {
        void GlGenTextures(int n, int[] textures, int offset);
        void GlDeleteTextures(int n, int[] textures, int offset);
        void GlBindTexture(int target, int texture);
        void GlTexParameterf(int target, int pname, float param);
    }

    public static class GL10
    {
        public const int GlTexture2d = 3553, GlTextureMinFilter = 10241, GlTextureMagFilter = 10240, GlTextureWrapS = 10242, GlTextureWrapT = 10243, GlLinear = 9729, GlClampToEdge = 33071;
    }
}
