// Stand-in for Mono.Android's Android.Graphics: colours, geometry, paint, path, typeface, bitmaps (pixel arrays) and a canvas that draws onto them where it can.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color : IEquatable<Color>
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public Color(byte r, byte g, byte b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a) { argb = (a & 255) << 24 | (r & 255) << 16 | (g & 255) << 8 | (b & 255); }
        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;
        public int ToArgb() => argb;
        public static implicit operator int(Color c) => c.argb;
        public static Color ParseColor(string s) => new Color(Resources.ParseColor(s));
        public static Color Argb(int a, int r, int g, int b) => new Color(r, g, b, a);
        public static Color Rgb(int r, int g, int b) => new Color(r, g, b);
        public static void ColorToHSV(Color c, float[] hsv)
        {
            float r = c.R / 255f, g = c.G / 255f, b = c.B / 255f, max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b)), d = max - min;
            hsv[0] = d == 0 ? 0 : max == r ? 60 * (((g - b) / d + 6) % 6) : max == g ? 60 * ((b - r) / d + 2) : 60 * ((r - g) / d + 4);
            hsv[1] = max == 0 ? 0 : d / max; hsv[2] = max;
        }
        public static Color HSVToColor(float[] hsv)
        {
            float h = hsv[0], s = hsv[1], v = hsv[2], c = v * s, x = c * (1 - Math.Abs(h / 60 % 2 - 1)), m = v - c;
            var (r, g, b) = h < 60 ? (c, x, 0f) : h < 120 ? (x, c, 0f) : h < 180 ? (0f, c, x) : h < 240 ? (0f, x, c) : h < 300 ? (x, 0f, c) : (c, 0f, x);
            return Rgb((int)((r + m) * 255), (int)((g + m) * 255), (int)((b + m) * 255));
        }
        public static Color Transparent => new Color(0);
        public static Color White => new Color(unchecked((int)0xffffffff));
        public static Color Black => new Color(unchecked((int)0xff000000));
        public static Color Red => new Color(unchecked((int)0xffff0000));
        public static Color Green => new Color(unchecked((int)0xff008000));
        public static Color Blue => new Color(unchecked((int)0xff0000ff));
        public static Color Gray => new Color(unchecked((int)0xff808080));
        public static Color LightGray => new Color(unchecked((int)0xffd3d3d3));
        public bool Equals(Color o) => o.argb == argb;
        public override bool Equals(object o) => o is Color c && Equals(c);
        public override int GetHashCode() => argb;
        public static bool operator ==(Color a, Color b) => a.argb == b.argb;
        public static bool operator !=(Color a, Color b) => a.argb != b.argb;
        public override string ToString() => "#" + ((uint)argb).ToString("X8");
    }

    public class Rect : Java.Lang.Object
    {
        public Rect() { }
        public Rect(int left, int top, int right, int bottom) => Set(left, top, right, bottom);
        public Rect(Rect r) => Set(r.Left, r.Top, r.Right, r.Bottom);
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }
        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
        public int CenterX() => (Left + Right) / 2;
        public int CenterY() => (Top + Bottom) / 2;
        public bool IsEmpty => Left >= Right || Top >= Bottom;
        public void Set(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public void Set(Rect r) => Set(r.Left, r.Top, r.Right, r.Bottom);
        public void Offset(int dx, int dy) => Set(Left + dx, Top + dy, Right + dx, Bottom + dy);
        public void Inset(int dx, int dy) => Set(Left + dx, Top + dy, Right - dx, Bottom - dy);
        public bool Contains(int x, int y) => x >= Left && x < Right && y >= Top && y < Bottom;
        public override bool Equals(object o) => o is Rect r && r.Left == Left && r.Top == Top && r.Right == Right && r.Bottom == Bottom;
        public override int GetHashCode() => HashCode.Combine(Left, Top, Right, Bottom);
    }

    public class RectF : Java.Lang.Object
    {
        public RectF() { }
        public RectF(float left, float top, float right, float bottom) => Set(left, top, right, bottom);
        public RectF(Rect r) => Set(r.Left, r.Top, r.Right, r.Bottom);
        public RectF(RectF r) => Set(r.Left, r.Top, r.Right, r.Bottom);
        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
        public float Width() => Right - Left;
        public float Height() => Bottom - Top;
        public float CenterX() => (Left + Right) / 2;
        public float CenterY() => (Top + Bottom) / 2;
        public bool IsEmpty => Left >= Right || Top >= Bottom;
        public void Set(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public void Set(RectF r) => Set(r.Left, r.Top, r.Right, r.Bottom);
        public void Offset(float dx, float dy) => Set(Left + dx, Top + dy, Right + dx, Bottom + dy);
        public void Inset(float dx, float dy) => Set(Left + dx, Top + dy, Right - dx, Bottom - dy);
        public bool Contains(float x, float y) => x >= Left && x < Right && y >= Top && y < Bottom;
    }

    public class Point : Java.Lang.Object
    {
        public Point() { }
        public Point(int x, int y) { X = x; Y = y; }
        public int X { get; set; }
        public int Y { get; set; }
        public void Set(int x, int y) { X = x; Y = y; }
    }

    public class PointF : Java.Lang.Object
    {
        public PointF() { }
        public PointF(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
        public void Set(float x, float y) { X = x; Y = y; }
        public void Set(PointF p) => Set(p.X, p.Y);
        public float Length() => (float)Math.Sqrt(X * X + Y * Y);
    }

    public class Insets : Java.Lang.Object
    {
        public static Insets None { get; } = new Insets();
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public static Insets Of(int l, int t, int r, int b) => new Insets { Left = l, Top = t, Right = r, Bottom = b };
    }

    public class Outline : Java.Lang.Object
    {
        public Rect Rect { get; } = new Rect();
        public float Radius { get; private set; }
        public float Alpha { get; set; } = 1f;
        public void SetRect(int l, int t, int r, int b) => Rect.Set(l, t, r, b);
        public void SetRoundRect(int l, int t, int r, int b, float radius) { Rect.Set(l, t, r, b); Radius = radius; }
        public void SetRoundRect(Rect rect, float radius) => SetRoundRect(rect.Left, rect.Top, rect.Right, rect.Bottom, radius);
        public Path Path { get; private set; }
        public void SetPath(Path path) => Path = path;
        public void SetConvexPath(Path path) => Path = path;
    }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    public class Typeface : Java.Lang.Object
    {
        Typeface(string family, TypefaceStyle style) { Family = family; Style = style; }
        public string Family { get; }
        public TypefaceStyle Style { get; }
        public static Typeface Default { get; } = new Typeface("sans-serif", TypefaceStyle.Normal);
        public static Typeface DefaultBold { get; } = new Typeface("sans-serif", TypefaceStyle.Bold);
        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface(familyName, style);
        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface(family?.Family ?? Default.Family, style);
        public static Typeface CreateFromAsset(AssetManager mgr, string path) => new Typeface(path, TypefaceStyle.Normal);
    }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode { Clear, Src, Dst, SrcOver, DstOver, SrcIn, DstIn, SrcOut, DstOut, SrcAtop, DstAtop, Xor, Darken, Lighten, Multiply, Screen, Add, Overlay }
    }

    public class ColorFilter : Java.Lang.Object { }
    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode) { Color = color; Mode = mode; }
        public Color Color { get; }
        public PorterDuff.Mode Mode { get; }
    }

    public class Shader : Java.Lang.Object
    {
        public enum TileMode { Clamp, Repeat, Mirror }
    }
    public class LinearGradient : Shader
    {
        public LinearGradient(float x0, float y0, float x1, float y1, int color0, int color1, TileMode tile) { }
        public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, TileMode tile) { }
    }

    public class Matrix : Java.Lang.Object
    {
        float[] m = { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
        public void Reset() => m = new float[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
        void Post(float[] o) { var r = new float[9]; for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) for (int k = 0; k < 3; k++) r[i * 3 + j] += o[i * 3 + k] * m[k * 3 + j]; m = r; }
        public bool PostTranslate(float dx, float dy) { Post(new float[] { 1, 0, dx, 0, 1, dy, 0, 0, 1 }); return true; }
        public bool PostScale(float sx, float sy) { Post(new float[] { sx, 0, 0, 0, sy, 0, 0, 0, 1 }); return true; }
        public bool PostScale(float sx, float sy, float px, float py) { PostTranslate(-px, -py); PostScale(sx, sy); return PostTranslate(px, py); }
        public bool PreScale(float sx, float sy) { var o = m; m = new float[] { sx, 0, 0, 0, sy, 0, 0, 0, 1 }; Post(o); return true; }
        public bool PostRotate(float degrees) { double a = degrees * Math.PI / 180; float c = (float)Math.Cos(a), s = (float)Math.Sin(a); Post(new float[] { c, -s, 0, s, c, 0, 0, 0, 1 }); return true; }
        public void GetValues(float[] values) => Array.Copy(m, values, 9);
    }

    public class Path : Java.Lang.Object
    {
        public enum Direction { Cw, Ccw }
        public List<PointF> Points { get; } = new List<PointF>();
        public RectF Bounds { get; } = new RectF();
        void Add(float x, float y)
        {
            if (Points.Count == 0) Bounds.Set(x, y, x, y);
            else Bounds.Set(Math.Min(Bounds.Left, x), Math.Min(Bounds.Top, y), Math.Max(Bounds.Right, x), Math.Max(Bounds.Bottom, y));
            Points.Add(new PointF(x, y));
        }
        public bool IsEmpty => Points.Count == 0;
        public void Reset() => Points.Clear();
        public void MoveTo(float x, float y) => Add(x, y);
        public void LineTo(float x, float y) => Add(x, y);
        public void ArcTo(RectF oval, float startAngle, float sweepAngle) { Add(oval.Left, oval.Top); Add(oval.Right, oval.Bottom); }
        public void ArcTo(RectF oval, float startAngle, float sweepAngle, bool forceMoveTo) => ArcTo(oval, startAngle, sweepAngle);
        public void ArcTo(float left, float top, float right, float bottom, float startAngle, float sweepAngle, bool forceMoveTo) => ArcTo(new RectF(left, top, right, bottom), startAngle, sweepAngle);
        public void AddArc(RectF oval, float startAngle, float sweepAngle) => ArcTo(oval, startAngle, sweepAngle);
        public void AddArc(float l, float t, float r, float b, float startAngle, float sweepAngle) => ArcTo(new RectF(l, t, r, b), startAngle, sweepAngle);
        public void AddRect(RectF r, Direction dir) { Add(r.Left, r.Top); Add(r.Right, r.Bottom); }
        public void AddRect(float l, float t, float r, float b, Direction dir) => AddRect(new RectF(l, t, r, b), dir);
        public void AddRoundRect(RectF r, float rx, float ry, Direction dir) => AddRect(r, dir);
        public void AddRoundRect(RectF r, float[] radii, Direction dir) => AddRect(r, dir);
        public void AddCircle(float x, float y, float radius, Direction dir) { Add(x - radius, y - radius); Add(x + radius, y + radius); }
        public void Close() { }
        public void Offset(float dx, float dy) { foreach (var p in Points) { p.X += dx; p.Y += dy; } Bounds.Offset(dx, dy); }
    }

    public class Paint : Java.Lang.Object
    {
        public enum Style { Fill, Stroke, FillAndStroke }
        public enum Join { Miter, Round, Bevel }
        [Flags] public enum PaintFlags { AntiAlias = 1, FilterBitmap = 2, Dither = 4, UnderlineText = 8, StrikeThruText = 16, FakeBoldText = 32 }
        public Paint() { }
        public Paint(PaintFlags flags) { Flags = flags; }
        public Paint(Paint p) { Color = p.Color; StrokeWidth = p.StrokeWidth; TextSize = p.TextSize; Typeface = p.Typeface; Flags = p.Flags; style = p.style; }
        Style style;
        public PaintFlags Flags { get; set; }
        public Color Color { get; set; } = Color.Black;
        public int Alpha { get => Color.A; set => Color = new Color(Color.R, Color.G, Color.B, value); }
        public bool AntiAlias { get => (Flags & PaintFlags.AntiAlias) != 0; set => Flags = value ? Flags | PaintFlags.AntiAlias : Flags & ~PaintFlags.AntiAlias; }
        public bool UnderlineText { get => (Flags & PaintFlags.UnderlineText) != 0; set => Flags = value ? Flags | PaintFlags.UnderlineText : Flags & ~PaintFlags.UnderlineText; }
        public bool FakeBoldText { get; set; }
        public bool Dither { get; set; }
        public bool FilterBitmap { get; set; }
        public float StrokeWidth { get; set; }
        public float TextSize { get; set; } = 12f;
        public float LetterSpacing { get; set; }
        public Typeface Typeface { get; set; }
        public Shader Shader { get; set; }
        public ColorFilter ColorFilter { get; set; }
        public void SetStyle(Style s) => style = s;
        public Style GetStyle() => style;
        public Typeface SetTypeface(Typeface tf) => Typeface = tf;
        public Shader SetShader(Shader s) => Shader = s;
        public ColorFilter SetColorFilter(ColorFilter f) => ColorFilter = f;
        public void SetShadowLayer(float radius, float dx, float dy, Color color) { }
        public float MeasureText(string text) => (text?.Length ?? 0) * TextSize * 0.55f * (1 + LetterSpacing);
        public float MeasureText(string text, int start, int end) => MeasureText(text.Substring(start, end - start));
        public float MeasureText(Java.Lang.ICharSequence text, int start, int end) => MeasureText(text.ToString(), start, end);
        public float MeasureText(char[] text, int index, int count) => MeasureText(new string(text, index, count));
        public float Ascent() => -TextSize * 0.93f;
        public float Descent() => TextSize * 0.24f;
        public FontMetrics GetFontMetrics() => new FontMetrics { Ascent = Ascent(), Descent = Descent(), Top = Ascent() * 1.1f, Bottom = Descent() * 1.1f };
        public float GetFontMetrics(FontMetrics metrics) { var m = GetFontMetrics(); if (metrics != null) { metrics.Ascent = m.Ascent; metrics.Descent = m.Descent; metrics.Top = m.Top; metrics.Bottom = m.Bottom; metrics.Leading = m.Leading; } return m.Descent - m.Ascent + m.Leading; }
        public class FontMetrics : Java.Lang.Object { public float Ascent, Descent, Top, Bottom, Leading; }
        public class FontMetricsInt : Java.Lang.Object { public int Ascent, Descent, Top, Bottom, Leading; }
    }

    public class Bitmap : Java.Lang.Object
    {
        public enum Config { Argb8888, Rgb565, Alpha8, Argb4444 }
        readonly int[] pixels;
        Bitmap(int w, int h, Config config) { Width = w; Height = h; GetConfig = config; pixels = new int[Math.Max(0, w * h)]; }
        public int Width { get; }
        public int Height { get; }
        public Config GetConfig { get; }
        public bool IsRecycled { get; private set; }
        public bool IsMutable { get; private set; } = true;
        public int Density { get; set; } = 480;
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height, config);
        public static Bitmap CreateBitmap(Bitmap src) => CreateBitmap(src, 0, 0, src.Width, src.Height);
        public static Bitmap CreateBitmap(Bitmap src, int x, int y, int w, int h)
        {
            var b = new Bitmap(w, h, src.GetConfig);
            for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) b.pixels[j * w + i] = src.GetPixel(x + i, y + j);
            return b;
        }
        public static Bitmap CreateBitmap(Bitmap src, int x, int y, int w, int h, Matrix m, bool filter) => CreateBitmap(src, x, y, w, h);
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            var b = new Bitmap(dstWidth, dstHeight, src.GetConfig);
            for (int j = 0; j < dstHeight; j++) for (int i = 0; i < dstWidth; i++) b.pixels[j * dstWidth + i] = src.GetPixel(i * src.Width / dstWidth, j * src.Height / dstHeight);
            return b;
        }
        public int GetPixel(int x, int y) => pixels[y * Width + x];
        public void SetPixel(int x, int y, int color) => pixels[y * Width + x] = color;
        public void SetPixels(int[] pix, int offset, int stride, int x, int y, int w, int h) { for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) SetPixel(x + i, y + j, pix[offset + j * stride + i]); }
        public Bitmap Copy(Config config, bool mutable) => CreateBitmap(this);
        public void Recycle() => IsRecycled = true;
        internal static Bitmap FromSize(int w, int h) => new Bitmap(w, h, Config.Argb8888);
    }

    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; } = 1;
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }
        public static Bitmap DecodeStream(Stream s) => DecodeStream(s, null, null);
        public static Bitmap DecodeStream(Stream s, Rect outPadding, Options opts)
        {
            if (s == null) return null;
            var ms = new MemoryStream(); s.CopyTo(ms);
            return DecodeByteArray(ms.ToArray(), 0, (int)ms.Length, opts);
        }
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => DecodeByteArray(data, offset, length, null);
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts)
        {
            int w = 0, h = 0;
            if (length >= 24 && data[offset + 1] == 'P' && data[offset + 2] == 'N' && data[offset + 3] == 'G')
            { w = data[offset + 16] << 24 | data[offset + 17] << 16 | data[offset + 18] << 8 | data[offset + 19]; h = data[offset + 20] << 24 | data[offset + 21] << 16 | data[offset + 22] << 8 | data[offset + 23]; }
            else if (length >= 4 && data[offset] == 0xff && data[offset + 1] == 0xd8)
                for (int i = offset + 2; i + 9 < offset + length;)
                {
                    if (data[i] != 0xff) { i++; continue; }
                    int marker = data[i + 1], len = data[i + 2] << 8 | data[i + 3];
                    if (marker >= 0xc0 && marker <= 0xc3) { h = data[i + 5] << 8 | data[i + 6]; w = data[i + 7] << 8 | data[i + 8]; break; }
                    i += 2 + len;
                }
            if (w <= 0 || h <= 0) return null;
            var sample = Math.Max(1, opts?.InSampleSize ?? 1);
            if (opts != null) { opts.OutWidth = w / sample; opts.OutHeight = h / sample; if (opts.InJustDecodeBounds) return null; }
            return Bitmap.FromSize(w / sample, h / sample);
        }
        public static Bitmap DecodeResource(Resources res, int id) => DecodeResource(res, id, null);
        public static Bitmap DecodeResource(Resources res, int id, Options opts)
        {
            if (!Resources.TryGetName(id, out var kind, out var name)) return null;
            var f = Resources.FindFile(kind.ToLowerInvariant(), name);
            return f == null ? null : DecodeStream(File.OpenRead(f), null, opts);
        }
        public static Bitmap DecodeFile(string path) => File.Exists(path) ? DecodeStream(File.OpenRead(path)) : null;
    }

    public class Canvas : Java.Lang.Object
    {
        readonly Stack<(float, float)> saved = new Stack<(float, float)>();
        float tx, ty;
        public Canvas() { }
        public Canvas(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; private set; }
        public int Width => Bitmap?.Width ?? 0;
        public int Height => Bitmap?.Height ?? 0;
        public int Save() { saved.Push((tx, ty)); return saved.Count; }
        public void Restore() { if (saved.Count > 0) (tx, ty) = saved.Pop(); }
        public void Translate(float dx, float dy) { tx += dx; ty += dy; }
        public void Scale(float sx, float sy) { }
        public void Scale(float sx, float sy, float px, float py) { }
        public void Rotate(float degrees) { }
        public void Rotate(float degrees, float px, float py) { }
        public void Concat(Matrix m) { }
        public bool ClipRect(Rect r) => true;
        public bool ClipRect(RectF r) => true;
        public bool ClipRect(float l, float t, float r, float b) => true;
        public bool ClipRect(int l, int t, int r, int b) => true;
        public void DrawColor(Color color) => Fill(0, 0, Width, Height, color);
        public void DrawColor(Color color, PorterDuff.Mode mode) => DrawColor(color);
        public void DrawRect(Rect r, Paint p) => DrawRect(r.Left, r.Top, r.Right, r.Bottom, p);
        public void DrawRect(RectF r, Paint p) => DrawRect(r.Left, r.Top, r.Right, r.Bottom, p);
        public void DrawRect(float l, float t, float r, float b, Paint p) { if (p.GetStyle() != Paint.Style.Stroke) Fill(l, t, r, b, p.Color); }
        public void DrawRoundRect(RectF r, float rx, float ry, Paint p) => DrawRect(r, p);
        public void DrawRoundRect(float l, float t, float r, float b, float rx, float ry, Paint p) => DrawRect(l, t, r, b, p);
        public void DrawLine(float x0, float y0, float x1, float y1, Paint p) { }
        public void DrawPath(Path path, Paint p) { }
        public void DrawText(string text, float x, float y, Paint p) { }
        public void DrawText(Java.Lang.ICharSequence text, int start, int end, float x, float y, Paint p) { }
        public void DrawBitmap(Bitmap b, float left, float top, Paint p) => Blit(b, (int)(left + tx), (int)(top + ty), b.Width, b.Height);
        public void DrawBitmap(Bitmap b, Rect src, Rect dst, Paint p) => Blit(b, dst.Left + (int)tx, dst.Top + (int)ty, dst.Width(), dst.Height());
        public void DrawBitmap(Bitmap b, Rect src, RectF dst, Paint p) => Blit(b, (int)(dst.Left + tx), (int)(dst.Top + ty), (int)dst.Width(), (int)dst.Height());
        public void DrawBitmap(Bitmap b, Matrix m, Paint p) => Blit(b, (int)tx, (int)ty, b.Width, b.Height);
        void Fill(float l, float t, float r, float b, Color c)
        {
            if (Bitmap == null) return;
            for (int y = Math.Max(0, (int)(t + ty)); y < Math.Min(Height, (int)(b + ty)); y++)
                for (int x = Math.Max(0, (int)(l + tx)); x < Math.Min(Width, (int)(r + tx)); x++) Bitmap.SetPixel(x, y, c);
        }
        void Blit(Bitmap b, int x0, int y0, int w, int h)
        {
            if (Bitmap == null || w <= 0 || h <= 0) return;
            for (int y = Math.Max(0, y0); y < Math.Min(Height, y0 + h); y++)
                for (int x = Math.Max(0, x0); x < Math.Min(Width, x0 + w); x++) Bitmap.SetPixel(x, y, b.GetPixel((x - x0) * b.Width / w, (y - y0) * b.Height / h));
        }
    }
}
