// Stand-in for Mono.Android's Android.Graphics.Drawables: drawables that keep their bounds, colours, tint and state.
using System;
using System.Collections.Generic;
using Android.Content.Res;
using Android.Graphics.Drawables.Shapes;

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; set; } = new Rect();
        public int ResourceId { get; set; }
        public string ResourceName { get; set; }
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public virtual int MinimumWidth => Math.Max(0, IntrinsicWidth);
        public virtual int MinimumHeight => Math.Max(0, IntrinsicHeight);
        public virtual int Alpha { get; set; } = 255;
        public ColorFilter ColorFilter { get; private set; }
        public ColorStateList TintList { get; private set; }
        public int[] State { get; private set; } = new int[0];
        public int Level { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public virtual int Opacity => -3;
        public void SetBounds(int left, int top, int right, int bottom) { Bounds = new Rect(left, top, right, bottom); OnBoundsChange(Bounds); }
        public void SetBounds(Rect r) => SetBounds(r.Left, r.Top, r.Right, r.Bottom);
        protected virtual void OnBoundsChange(Rect bounds) { }
        public virtual void Draw(Canvas canvas) { }
        public virtual void SetAlpha(int alpha) => Alpha = alpha;
        public virtual void SetColorFilter(ColorFilter colorFilter) => ColorFilter = colorFilter;
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => SetColorFilter(new PorterDuffColorFilter(color, mode));
        public void SetColorFilter(int color, PorterDuff.Mode mode) => SetColorFilter(new Color(color), mode);
        public void ClearColorFilter() => ColorFilter = null;
        public virtual void SetTint(int tintColor) => TintList = ColorStateList.ValueOf(new Color(tintColor));
        public virtual bool SetVisible(bool visible, bool restart) { IsVisible = visible; return true; }
        public static Drawable CreateFromPath(string pathName) => Android.Graphics.BitmapFactory.DecodeFile(pathName) is Bitmap b ? new BitmapDrawable(Resources.System, b) : null;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
        public override int Alpha { get => Color.A; set => Color = new Color(Color.R, Color.G, Color.B, value); }
        public override void Draw(Canvas canvas) => canvas.DrawRect(Bounds, new Paint { Color = Color });
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap) { Bitmap = bitmap; }
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
        public Paint Paint { get; } = new Paint();
        public override int IntrinsicWidth => Bitmap?.Width ?? -1;
        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
        public override void Draw(Canvas canvas) { if (Bitmap != null) canvas.DrawBitmap(Bitmap, null, Bounds, Paint); }
    }

    public class GradientDrawable : Drawable
    {
        public enum Orientation { TopBottom, TrBl, RightLeft, BrTl, BottomTop, BlTr, LeftRight, TlBr }
        public const int Rectangle = 0, Oval = 1, Line = 2, Ring = 3;
        public GradientDrawable() { }
        public GradientDrawable(Orientation orientation, int[] colors) { GradientOrientation = orientation; Colors = colors; }
        public Orientation GradientOrientation { get; set; }
        public int[] Colors { get; private set; }
        public ColorStateList Color { get; private set; }
        public int Shape { get; private set; }
        public float CornerRadius { get; private set; }
        public float[] CornerRadii { get; private set; }
        public int StrokeWidth { get; private set; }
        public ColorStateList StrokeColor { get; private set; }
        public void SetColor(int argb) => Color = ColorStateList.ValueOf(new Color(argb));
        public void SetColor(ColorStateList color) => Color = color;
        public void SetColors(int[] colors) => Colors = colors;
        public void SetShape(int shape) => Shape = shape;
        public void SetShape(ShapeType shape) => Shape = (int)shape;
        public void SetCornerRadius(float radius) => CornerRadius = radius;
        public void SetCornerRadii(float[] radii) => CornerRadii = radii;
        public void SetStroke(int width, Color color) { StrokeWidth = width; StrokeColor = ColorStateList.ValueOf(color); }
        public void SetStroke(int width, int color) => SetStroke(width, new Color(color));
        public void SetStroke(int width, Color color, float dashWidth, float dashGap) => SetStroke(width, color);
        public void SetStroke(int width, ColorStateList color) { StrokeWidth = width; StrokeColor = color; }
        public void SetSize(int width, int height) { w = width; h = height; }
        int w = -1, h = -1;
        public override int IntrinsicWidth => w;
        public override int IntrinsicHeight => h;
        public override void Draw(Canvas canvas) { if (Color != null) canvas.DrawRect(Bounds, new Paint { Color = new Color(Color.DefaultColor) }); }
    }

    public enum ShapeType { Rectangle = 0, Oval = 1, Line = 2, Ring = 3 }

    public class ShapeDrawable : Drawable
    {
        public ShapeDrawable() { }
        public ShapeDrawable(Shape s) { Shape = s; }
        public Shape Shape { get; set; }
        public Paint Paint { get; } = new Paint();
        public int IntrinsicWidthValue { get; set; } = -1;
        public int IntrinsicHeightValue { get; set; } = -1;
        public override int IntrinsicWidth => IntrinsicWidthValue;
        public override int IntrinsicHeight => IntrinsicHeightValue;
    }

    public class LayerDrawable : Drawable
    {
        readonly Drawable[] layers;
        public LayerDrawable(Drawable[] layers) { this.layers = layers; }
        public Drawable GetDrawable(int index) => layers[index];
        public void SetLayerInset(int index, int l, int t, int r, int b) { }
        public override void Draw(Canvas canvas) { foreach (var l in layers) l.Draw(canvas); }
    }




    public class TransitionDrawable : LayerDrawable
    {
        public TransitionDrawable(Drawable[] layers) : base(layers) { }
        public bool CrossFadeEnabled { get; set; }
        public void StartTransition(int durationMillis) { }
        public void ReverseTransition(int durationMillis) { }
    }


}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape : Java.Lang.Object
    {
        public float Width { get; private set; }
        public float Height { get; private set; }
        public void Resize(float width, float height) { Width = width; Height = height; }
        public virtual void Draw(Canvas canvas, Paint paint) { }
        public virtual void GetOutline(Outline outline) => outline.SetRect(0, 0, (int)Width, (int)Height);
    }
    public class RectShape : Shape { }
    public class RoundRectShape : RectShape
    {
        public RoundRectShape(float[] outerRadii, RectF inset, float[] innerRadii) { OuterRadii = outerRadii; }
        public float[] OuterRadii { get; }
    }
}
