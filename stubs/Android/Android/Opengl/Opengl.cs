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
            public void GlClear(int mask) { }
            public void GlClearColor(float r, float g, float b, float a) { }
            public void GlViewport(int x, int y, int width, int height) { }
            public void GlMatrixMode(int mode) { }
            public void GlLoadIdentity() { }
            public void GlOrthof(float left, float right, float bottom, float top, float zNear, float zFar) { }
            public void GlEnable(int cap) { }
            public void GlDisable(int cap) { }
            public void GlBlendFunc(int sfactor, int dfactor) { }
            public void GlEnableClientState(int array) { }
            public void GlDisableClientState(int array) { }
            public void GlVertexPointer(int size, int type, int stride, Java.Nio.Buffer pointer) { }
            public void GlTexCoordPointer(int size, int type, int stride, Java.Nio.Buffer pointer) { }
            public void GlColorPointer(int size, int type, int stride, Java.Nio.Buffer pointer) { }
            public void GlDrawArrays(int mode, int first, int count) { }
            public void GlColor4f(float red, float green, float blue, float alpha) { }
            public void GlShadeModel(int mode) { }
            public void GlHint(int target, int mode) { }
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
        void GlClear(int mask);
        void GlClearColor(float r, float g, float b, float a);
        void GlViewport(int x, int y, int width, int height);
        void GlMatrixMode(int mode);
        void GlLoadIdentity();
        void GlOrthof(float left, float right, float bottom, float top, float zNear, float zFar);
        void GlEnable(int cap);
        void GlDisable(int cap);
        void GlBlendFunc(int sfactor, int dfactor);
        void GlEnableClientState(int array);
        void GlDisableClientState(int array);
        void GlVertexPointer(int size, int type, int stride, Java.Nio.Buffer pointer);
        void GlTexCoordPointer(int size, int type, int stride, Java.Nio.Buffer pointer);
        void GlColorPointer(int size, int type, int stride, Java.Nio.Buffer pointer);
        void GlDrawArrays(int mode, int first, int count);
        void GlColor4f(float red, float green, float blue, float alpha);
        void GlShadeModel(int mode);
        void GlHint(int target, int mode);
    }

    public static class GL10
    {
        public const int GlTexture2d = 3553, GlTextureMinFilter = 10241, GlTextureMagFilter = 10240, GlTextureWrapS = 10242, GlTextureWrapT = 10243,
            GlLinear = 9729, GlNearest = 9728, GlClampToEdge = 33071, GlColorBufferBit = 16384, GlDepthBufferBit = 256, GlProjection = 5889, GlModelview = 5888,
            GlBlend = 3042, GlSrcAlpha = 770, GlOneMinusSrcAlpha = 771, GlVertexArray = 32884, GlTextureCoordArray = 32888, GlColorArray = 32886,
            GlFloat = 5126, GlTriangleStrip = 5, GlTriangles = 4, GlLines = 1, GlCullFace = 2884, GlDepthTest = 2929, GlLighting = 2896, GlSmooth = 7425,
            GlPerspectiveCorrectionHint = 3152, GlNicest = 4354, GlFastest = 4353, GlOne = 1, GlLineSmooth = 2848;
    }
}

namespace Java.Nio
{
    public abstract class Buffer : Java.Lang.Object
    {
        public int Position() => position;
        public Buffer Position(int p) { position = p; return this; }
        protected int position;
    }

    public class FloatBuffer : Buffer
    {
        readonly float[] data;
        FloatBuffer(int n) { data = new float[n]; }
        public static FloatBuffer Allocate(int n) => new FloatBuffer(n);
        public FloatBuffer Put(float f) { data[position++] = f; return this; }
        public FloatBuffer Put(float[] src) { foreach (var f in src) Put(f); return this; }
        public float Get(int index) => data[index];
    }

    public class ByteBuffer : Buffer
    {
        readonly byte[] data;
        ByteBuffer(int n) { data = new byte[n]; }
        public ByteBuffer Order(ByteOrder order) => this;
    }

    public sealed class ByteOrder : Java.Lang.Object
    {
    }
}
