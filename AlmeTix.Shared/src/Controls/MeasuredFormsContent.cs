/*
 * Content view aligned to the top of its parent. When its first child is a hidden VisualElement it
 * reports a size of zero, so the hidden content takes no space; otherwise normal measurement
 * applies.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls;

public class MeasuredFormsContent : ContentView
{
    public MeasuredFormsContent()
    {
        VerticalOptions = LayoutOptions.Start;
    }

    /// <inheritdoc />
    protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
    {
        if (Children.Count > 0)
        {
            // https://github.com/xamarin/Xamarin.Forms/issues/4962
            var child = Children[0];
            if (child is VisualElement element && !element.IsVisible)
            {
                return new SizeRequest(new Size(0, 0));
            }
        }

        return base.OnMeasure(widthConstraint, heightConstraint);
    }
}
