/*
 * A layout that paints a rounded, bordered background behind its content. A private
 * RoundedCornerView is stretched over the whole bounds, while every other child is measured and
 * placed inside an inset equal to the border width plus Padding. Changes to the bindable
 * properties are forwarded to that inner view, and the ones that change geometry invalidate
 * layout. The BackgroundColor and Padding declared here hide the inherited members of those names:
 * the inner view paints the colour, and this class's own measure and layout apply the padding.
 */
using System;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls;

public class BorderedContentView : Layout<View>
{
    /// <summary>
    /// The smallest box requested even when there is no content or the corner radius is small.
    /// </summary>
    private const double MinSize = 10D;
    private static readonly Color DefaultBorderColor = Color.Black;
    private static readonly Color DefaultBackgroundColor = Color.Transparent;
    private static readonly Thickness DefaultPadding = default;
    private const double DefaultBorderWidth = 0D;
    private const double DefaultCornerRadius = 0D;

    public static readonly BindableProperty BorderWidthProperty
        = BindableProperty.Create(
            nameof(BorderWidth),
            typeof(double), typeof(BorderedContentView), DefaultBorderWidth, BindingMode.OneWay,
            propertyChanged: (bindable, value, newValue) =>
            {
                var v = (BorderedContentView)bindable;
                // A wider border also widens the content inset, so layout must be redone.
                v._roundedCornerView.BorderWidth = (double)newValue;
                v.InvalidateLayout();
            });

    public static readonly BindableProperty BorderColorProperty
        = BindableProperty.Create(
            nameof(BorderColor),
            typeof(Color), typeof(BorderedContentView), DefaultBorderColor, BindingMode.OneWay,
            propertyChanged: (bindable, value, newValue) =>
            {
                var v = (BorderedContentView)bindable;
                // Colour changes only repaint the inner view, so layout is not invalidated.
                v._roundedCornerView.BorderColor = (Color)newValue;
            });

    public static readonly BindableProperty CornerRadiusProperty
        = BindableProperty.Create(
            nameof(CornerRadius),
            typeof(double), typeof(BorderedContentView), DefaultCornerRadius, BindingMode.OneWay,
            propertyChanged: (bindable, value, newValue) =>
            {
                var v = (BorderedContentView)bindable;
                v._roundedCornerView.CornerRadius = (double)newValue;
                v.InvalidateLayout();
            });

    public static readonly BindableProperty PaddingProperty
        = BindableProperty.Create(
            nameof(Padding),
            typeof(Thickness), typeof(BorderedContentView), DefaultPadding, BindingMode.OneWay,
            propertyChanged: (bindable, value, newValue) =>
            {
                var v = (BorderedContentView)bindable;
                // Padding only changes where content sits, so there is nothing to forward to the
                // inner view.
                v.InvalidateLayout();
            });

    public static readonly BindableProperty BackgroundColorProperty
        = BindableProperty.Create(
            nameof(BackgroundColor),
            typeof(Color), typeof(BorderedContentView), DefaultBackgroundColor, BindingMode.OneWay,
            propertyChanged: (bindable, value, newValue) =>
            {
                var v = (BorderedContentView)bindable;
                v._roundedCornerView.BackgroundColor = (Color)newValue;
            });

    /// <summary>
    /// Holds the background and border; measuring skips it, and layout gives it the full bounds.
    /// </summary>
    private readonly RoundedCornerView _roundedCornerView;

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

    public double CornerRadius
    {
        get => (double)GetValue(CornerRadiusProperty);
        set => SetValue(CornerRadiusProperty, value);
    }

    public Thickness Padding
    {
        get => (Thickness)GetValue(PaddingProperty);
        set => SetValue(PaddingProperty, value);
    }

    public Color BackgroundColor
    {
        get => (Color)GetValue(BackgroundColorProperty);
        set => SetValue(BackgroundColorProperty, value);
    }

    public BorderedContentView()
    {
        // The default background is copied over here because propertyChanged does not fire for a
        // property's default value.
        this._roundedCornerView = new RoundedCornerView
        {
            BackgroundColor = this.BackgroundColor
        };

        // Added first, so it lies beneath any content children added later.
        this.Children.Add(this._roundedCornerView);
    }

    protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
    {
        var padding = this.GetCalculatedPadding();

        // Children are offered the constraint minus the inset, and an unbounded constraint stays
        // unbounded.
        var widthMargin = double.IsPositiveInfinity(widthConstraint)
            ? widthConstraint
            : widthConstraint - padding.HorizontalThickness;

        var heightMargin = double.IsPositiveInfinity(heightConstraint)
            ? heightConstraint
            : heightConstraint - padding.VerticalThickness;

        var result = default(Size);
        // All content children share one rectangle, so the requested size is the largest width and
        // largest height among them, taken separately.
        foreach (var child in this.Children)
        {
            if (child == this._roundedCornerView)
                continue;

            var sizeRequest = child.Measure(widthMargin, heightMargin);
            result = new Size(
                Math.Max(result.Width, sizeRequest.Request.Width),
                Math.Max(result.Height, sizeRequest.Request.Height));
        }

        // At least twice the corner radius, so both rounded corners fit. Example: a radius of 8
        // gives 16, and a radius of 3 gives the floor of 10.
        var minSize = new Size(
            Math.Max(this.CornerRadius * 2, BorderedContentView.MinSize),
            Math.Max(this.CornerRadius * 2, BorderedContentView.MinSize));

        // Example: a 100×40 child with a border of 1 and padding of 8 on all sides requests
        // 118×58.
        result = new Size(result.Width + padding.HorizontalThickness, result.Height + padding.VerticalThickness);
        result = new Size(Math.Max(result.Width, minSize.Width), Math.Max(result.Height, minSize.Height));

        return new SizeRequest(result, minSize);
    }

    protected override void LayoutChildren(double x, double y, double width, double height)
    {
        var padding = this.GetCalculatedPadding();
        var allocation = new Rectangle(x, y, width, height);
        // The background covers the whole allocation; the content rectangle below is inset by the
        // border and padding.
        this._roundedCornerView.Layout(allocation);

        allocation = new Rectangle(
            x + padding.Left, y + padding.Top,
            width - padding.HorizontalThickness, height - padding.VerticalThickness);

        foreach (var child in this.Children)
        {
            if (child == this._roundedCornerView)
                continue;

            child.Layout(allocation);
        }
    }

    /// <summary>
    /// The border width is added on each side so that content does not overlap the stroke.
    /// </summary>
    private Thickness GetCalculatedPadding()
    {
        return new Thickness(
            this.BorderWidth + this.Padding.Left,
            this.BorderWidth + this.Padding.Top,
            this.BorderWidth + this.Padding.Right,
            this.BorderWidth + this.Padding.Bottom);
    }
}
