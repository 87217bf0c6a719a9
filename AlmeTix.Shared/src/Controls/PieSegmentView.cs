/*
 * Defines a view with bindable border width, border colour and angle, with defaults of 0, black
 * and 45. Each CLR property reads and writes the bindable store, so bindings, styles and direct
 * assignment all set the same value.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls;

public class PieSegmentView : View
{
    /// <summary>
    /// A border width of 0 by default means no border width applies until one is set.
    /// </summary>
    private const double DefaultBorderWidth = 0;

    private static readonly Color DefaultBorderColor = Color.Black;

    private static readonly double DefaultAngle = 45;

    public static readonly BindableProperty BorderWidthProperty =
        BindableProperty.Create(
            nameof(BorderWidth),
            typeof(double),
            typeof(PieSegmentView),
            DefaultBorderWidth);

    public static readonly BindableProperty BorderColorProperty =
        BindableProperty.Create(
            nameof(BorderColor),
            typeof(Color),
            typeof(PieSegmentView),
            DefaultBorderColor);

    public static readonly BindableProperty AngleProperty =
        BindableProperty.Create(
            nameof(Angle),
            typeof(double),
            typeof(PieSegmentView),
            DefaultAngle);

    public double BorderWidth
    {
        get => (double)GetValue(BorderWidthProperty);
        set => SetValue(BorderWidthProperty, value);
    }

    public Color BorderColor
    {
        get => (Color)GetValue(BorderColorProperty);
        set => SetValue(BorderColorProperty, value);
    }

    public double Angle
    {
        get => (double)GetValue(AngleProperty);
        set => SetValue(AngleProperty, value);
    }
}
