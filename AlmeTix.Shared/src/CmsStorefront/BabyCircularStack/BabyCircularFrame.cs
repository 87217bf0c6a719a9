/*
 * Renders its content as a circle by measuring itself square at the offered width, rounding its
 * corners to half the width after layout, and clipping children to that shape.
 */
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront.BabyCircularStack;

// Sets size relative to parent width
public class BabyCircularFrame : Frame
{
    public BabyCircularFrame()
    {
        Padding = 0;
        HasShadow = false;
        IsClippedToBounds = true;
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        if (width > 0) CornerRadius = (float)(width / 2);
    }

    protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
    {
        if (double.IsPositiveInfinity(widthConstraint)) return base.OnMeasure(widthConstraint, heightConstraint);

        // A finite width constraint gives a square request, so a width of 120 yields 120x120, with
        // 40x40 as the minimum.
        return new SizeRequest(new Size(widthConstraint, widthConstraint), new Size(40, 40));
    }
}
