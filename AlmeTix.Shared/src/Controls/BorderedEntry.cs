/*
 * An Entry that adds bindable styling values: a border colour, an error border colour, a corner
 * radius and an error flag. The class defines no behaviour beyond storing these values.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls;

public class BorderedEntry : Entry
{
    public static readonly BindableProperty IsErroredProperty
        = BindableProperty.Create(
            nameof(IsErrored),
            typeof(bool), typeof(BorderedEntry),
            default(bool), BindingMode.OneWay);

    public static readonly BindableProperty BorderColorProperty =
        BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(BorderedEntry), null);

    public static readonly BindableProperty BorderErrorColorProperty =
        BindableProperty.Create(nameof(BorderErrorColor), typeof(Color), typeof(BorderedEntry), null);

    /// <summary>
    /// The default must be a double literal such as 0.0, because BindableProperty.Create rejects a
    /// default whose type does not match the declared double.
    /// </summary>
    public static readonly BindableProperty CornerRadiusProperty =
        BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(BorderedEntry), 0.0);

    /// <summary>
    /// A plain bindable flag. Nothing in this class reacts to it, so any visual effect depends on
    /// whatever reads the value.
    /// </summary>
    public bool IsErrored
    {
        get => (bool)GetValue(IsErroredProperty);
        set => SetValue(IsErroredProperty, value);
    }

    public Color BorderColor
    {
        get => (Color)GetValue(BorderColorProperty);
        set => SetValue(BorderColorProperty, value);
    }

    public Color BorderErrorColor
    {
        get => (Color)GetValue(BorderErrorColorProperty);
        set => SetValue(BorderErrorColorProperty, value);
    }

    public double CornerRadius
    {
        get => (double)GetValue(CornerRadiusProperty);
        set => SetValue(CornerRadiusProperty, value);
    }
}
