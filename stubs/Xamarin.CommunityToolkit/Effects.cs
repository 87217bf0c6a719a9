// Stands in for Xamarin.CommunityToolkit.Effects: ShadowEffect, CornerRadiusEffect and SafeAreaEffect as
// attached properties that keep their values and put the matching routing effect on the view (the
// platform effect draws from those values), and LifecycleEffect, whose Loaded/Unloaded events the
// platform side raises when the native view is attached or detached.
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

[assembly: ResolutionGroupName("xct")]

namespace Xamarin.CommunityToolkit.Effects
{
    static class EffectAttacher
    {
        // Replaces the view's effect of this kind; keeps one only while a value asks for it.
        public static void Update<TEffect>(BindableObject bindable, bool wanted) where TEffect : RoutingEffect, new()
        {
            if (!(bindable is Element element))
                return;
            foreach (var existing in element.Effects.OfType<TEffect>().ToList())
                element.Effects.Remove(existing);
            if (wanted)
                element.Effects.Add(new TEffect());
        }
    }

    public class ShadowEffect : RoutingEffect
    {
        public static readonly BindableProperty ColorProperty =
            BindableProperty.CreateAttached("Color", typeof(Color), typeof(ShadowEffect), Color.Default, propertyChanged: OnChanged);

        public static readonly BindableProperty RadiusProperty =
            BindableProperty.CreateAttached("Radius", typeof(double), typeof(ShadowEffect), -1.0, propertyChanged: OnChanged);

        public static readonly BindableProperty OpacityProperty =
            BindableProperty.CreateAttached("Opacity", typeof(double), typeof(ShadowEffect), -1.0, propertyChanged: OnChanged);

        public static readonly BindableProperty OffsetXProperty =
            BindableProperty.CreateAttached("OffsetX", typeof(double), typeof(ShadowEffect), 0.0, propertyChanged: OnChanged);

        public static readonly BindableProperty OffsetYProperty =
            BindableProperty.CreateAttached("OffsetY", typeof(double), typeof(ShadowEffect), 0.0, propertyChanged: OnChanged);

        public ShadowEffect() : base("xct.ShadowEffect") { }

        public static Color GetColor(BindableObject bindable) => (Color)bindable.GetValue(ColorProperty);
        public static void SetColor(BindableObject bindable, Color value) => bindable.SetValue(ColorProperty, value);
        public static double GetRadius(BindableObject bindable) => (double)bindable.GetValue(RadiusProperty);
        public static void SetRadius(BindableObject bindable, double value) => bindable.SetValue(RadiusProperty, value);
        public static double GetOpacity(BindableObject bindable) => (double)bindable.GetValue(OpacityProperty);
        public static void SetOpacity(BindableObject bindable, double value) => bindable.SetValue(OpacityProperty, value);
        public static double GetOffsetX(BindableObject bindable) => (double)bindable.GetValue(OffsetXProperty);
        public static void SetOffsetX(BindableObject bindable, double value) => bindable.SetValue(OffsetXProperty, value);
        public static double GetOffsetY(BindableObject bindable) => (double)bindable.GetValue(OffsetYProperty);
        public static void SetOffsetY(BindableObject bindable, double value) => bindable.SetValue(OffsetYProperty, value);

        static void OnChanged(BindableObject bindable, object oldValue, object newValue)
            => EffectAttacher.Update<ShadowEffect>(bindable,
                GetColor(bindable) != Color.Default || GetRadius(bindable) >= 0 || GetOpacity(bindable) >= 0
                || GetOffsetX(bindable) != 0 || GetOffsetY(bindable) != 0);
    }

    public class CornerRadiusEffect : RoutingEffect
    {
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.CreateAttached("CornerRadius", typeof(CornerRadius), typeof(CornerRadiusEffect), default(CornerRadius),
                propertyChanged: (b, o, n) => EffectAttacher.Update<CornerRadiusEffect>(b, GetCornerRadius(b) != default));

        public CornerRadiusEffect() : base("xct.CornerRadiusEffect") { }

        public static CornerRadius GetCornerRadius(BindableObject bindable) => (CornerRadius)bindable.GetValue(CornerRadiusProperty);
        public static void SetCornerRadius(BindableObject bindable, CornerRadius value) => bindable.SetValue(CornerRadiusProperty, value);
    }

    [TypeConverter(typeof(SafeAreaTypeConverter))]
    public readonly struct SafeArea : IEquatable<SafeArea>
    {
        public SafeArea(bool uniformSafeArea) : this(uniformSafeArea, uniformSafeArea, uniformSafeArea, uniformSafeArea) { }

        public SafeArea(bool horizontal, bool vertical) : this(horizontal, vertical, horizontal, vertical) { }

        public SafeArea(bool left, bool top, bool right, bool bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public bool Left { get; }
        public bool Top { get; }
        public bool Right { get; }
        public bool Bottom { get; }
        public bool IsEmpty => !Left && !Top && !Right && !Bottom;

        public bool Equals(SafeArea other) => Left == other.Left && Top == other.Top && Right == other.Right && Bottom == other.Bottom;
        public override bool Equals(object obj) => obj is SafeArea other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(Left, Top, Right, Bottom);
    }

    public class SafeAreaTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            var parts = (value ?? string.Empty).Split(',').Select(p => p.Trim()).ToArray();
            var flags = parts.Select(p => bool.TryParse(p, out var b) ? (bool?)b : null).ToArray();
            if (flags.All(f => f.HasValue))
            {
                switch (flags.Length)
                {
                    case 1: return new SafeArea(flags[0].Value);
                    case 2: return new SafeArea(flags[0].Value, flags[1].Value);
                    case 4: return new SafeArea(flags[0].Value, flags[1].Value, flags[2].Value, flags[3].Value);
                }
            }
            throw new InvalidOperationException($"Cannot convert \"{value}\" into {typeof(SafeArea)}");
        }
    }

    public class SafeAreaEffect : RoutingEffect
    {
        public static readonly BindableProperty SafeAreaProperty =
            BindableProperty.CreateAttached("SafeArea", typeof(SafeArea), typeof(SafeAreaEffect), default(SafeArea),
                propertyChanged: (b, o, n) => EffectAttacher.Update<SafeAreaEffect>(b, !GetSafeArea(b).IsEmpty));

        public SafeAreaEffect() : base("xct.SafeAreaEffect") { }

        public static SafeArea GetSafeArea(BindableObject bindable) => (SafeArea)bindable.GetValue(SafeAreaProperty);
        public static void SetSafeArea(BindableObject bindable, SafeArea value) => bindable.SetValue(SafeAreaProperty, value);
    }

    public class LifecycleEffect : RoutingEffect
    {
        public LifecycleEffect() : base("xct.LifecycleEffect") { }

        public event EventHandler Loaded;

        public event EventHandler Unloaded;

        // Raised by the platform side, with the element whose native view was attached or detached.
        public void RaiseLoadedEvent(Element element) => Loaded?.Invoke(element, EventArgs.Empty);

        public void RaiseUnloadedEvent(Element element) => Unloaded?.Invoke(element, EventArgs.Empty);
    }
}
