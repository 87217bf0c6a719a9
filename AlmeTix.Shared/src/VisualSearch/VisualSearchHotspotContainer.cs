/*
 * Lays out an image, the hotspot pins placed over it and a label inside the available area.
 * Children are handled in their collection order, and the image branch stores its displayed size
 * and offset in locals that the hotspot and label branches then reuse. The image must therefore
 * come before any hotspot or label in Children. If no image child comes first, those values stay
 * zero and pins are placed from the container's top-left corner. Selected hotspots are also moved
 * and given label positions so that their label block stays within the container.
 */
using Xamarin.Forms;
using AlmeTix.Shared.Controls;
using Xamarin.Essentials;
using Rectangle = Xamarin.Forms.Rectangle;

namespace AlmeTix.Shared.VisualSearch;

public class VisualSearchHotspotContainer : Layout<View>
{
    /// <summary>
    /// Checked only in LayoutChildren: it shrinks a known-size image in portrait and halves an
    /// unknown-size one, leaving room for the empty-state label.
    /// </summary>
    public static readonly BindableProperty HasNoRecordsProperty =
        BindableProperty.Create(nameof(HasNoRecords), typeof(bool), typeof(VisualSearchHotspotContainer));

    public bool HasNoRecords
    {
        get => (bool)GetValue(HasNoRecordsProperty);
        set => SetValue(HasNoRecordsProperty, value);
    }

    protected override void LayoutChildren(double x, double y, double width, double height)
    {
        // Deliberately declared outside the loop so the image's size and centering offset carry
        // over to later children.
        var viewWidth = 0.0;
        var viewHeight = 0.0;
        var adjustedX = 0.0;
        var adjustedY = 0.0;
        
        foreach (var view in Children)
        {
            if (view is ImageWithSize imageWithSize)
            {
                if (imageWithSize.ImageWidth > 0 && imageWithSize.ImageHeight > 0)
                {
                    var isPortraitImage = imageWithSize.ImageHeight > imageWithSize.ImageWidth;
                    
                    // Landscape fits the image to the full height. A 400x300 image in a height of
                    // 600 becomes 800x600, which may be wider than the container; the offset then
                    // clamps to zero.
                    if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape)
                    {
                        viewWidth = imageWithSize.ImageWidth * (height / imageWithSize.ImageHeight);
                        viewHeight = height;
                    }
                    else
                    {
                        // Portrait fits the image to the full width. A 1000x2000 image in 400x600
                        // first gives 400x800, which is too tall, so it is refit by height to
                        // 300x600.
                        viewWidth = width;
                        viewHeight = imageWithSize.ImageHeight * (width / imageWithSize.ImageWidth);
                        
                        // If it's a portrait image, we need to create padding for the hotspots to draw. This code ensures that (at least vertically), the image size will shrink enough to create room for the hotspots.
                        if (isPortraitImage && viewHeight > height)
                        {
                            viewWidth = imageWithSize.ImageWidth * (height / imageWithSize.ImageHeight);
                            viewHeight = height;
                        }

                        // With no records, an image within 80 of the full height is scaled to 80%.
                        // For example, a height of 600 and a viewHeight of 550 (more than 520)
                        // gives 440.
                        if (HasNoRecords && viewHeight > height - 80)
                        {
                            viewWidth *= .8;
                            viewHeight *= .8;
                        }
                    }
                }
                else
                {
                    // Analog to the VisualSearchHotspot, this code is to equip an 'empty state', just in case the image size is unknown.
                    if (HasNoRecords)
                    {
                        viewWidth = width / 2;
                        viewHeight = height / 2;
                    }
                    else
                    {
                        viewWidth = width;
                        viewHeight = height;
                    }
                }

                // Centers the image on each axis. An image as large as the container, or larger,
                // is anchored at zero instead of getting a negative offset.
                adjustedX = viewWidth < width ? (width - viewWidth) / 2 : 0;
                adjustedY = viewHeight < height ? (height - viewHeight) / 2 : 0;

                LayoutChildIntoBoundingRegion(imageWithSize, new Rectangle(adjustedX, adjustedY, viewWidth, viewHeight));
            }
            else if (view is VisualSearchHotspot visualSearchHotspot)
            {
                // The outer container of the hotspot is a grid comprised of the hotspot and label (which can be shown or hidden). This container needs to be sized in relation to the photo 
                if (visualSearchHotspot.FindByName("HotspotPinShape") is Grid pinShape)
                {
                    if (visualSearchHotspot.FindByName("HotspotLabelBlock") is Grid labelBlock)
                    {
                        var pinRequest = visualSearchHotspot.Measure(width, height);
                        var pinWidth = pinRequest.Request.Width;
                        var pinHeight = pinRequest.Request.Height;
                        
                        var pinShapeRequest = pinShape.Measure(width, height);
                        var pinShapeWidth = pinShapeRequest.Request.Width;
                        var pinShapeHeight = pinShapeRequest.Request.Height;
                        
                        var labelBlockRequest = labelBlock.Measure(width, height);
                        var labelBlockWidth = labelBlockRequest.Request.Width;
                        var labelBlockHeight = labelBlockRequest.Request.Height;
                        
                        // Center values are scaled by the displayed image size, so they act as
                        // fractions of the image. Subtracting half the pin shape centers the pin
                        // on that point. For example, 300*0.5 - 20/2 + 50 = 190.
                        var hotspotX = viewWidth * visualSearchHotspot.VisualSearchObject.Center[0] - pinShapeWidth / 2 + adjustedX;
                        var hotspotY = viewHeight * visualSearchHotspot.VisualSearchObject.Center[1] - pinShapeHeight / 2 + adjustedY;
                        
                        // Only the selected hotspot is moved and gets label positions. Other
                        // hotspots keep their pin-centered position.
                        if (visualSearchHotspot.IsSelected)
                        {
                            // Adjust the rectangle's X position, to ensure it's all displayed on screen, and adjust the label's row/column position based on that. 

                            if (hotspotX - 5 < pinWidth / 2)
                            {
                                // Near the left edge, the label goes to the right and the box
                                // keeps its X, so nothing extends past the left side.
                                visualSearchHotspot.LabelColumnPosition = LabelColumnPosition.Right;
                                visualSearchHotspot.LabelRowPosition = LabelRowPosition.Center;
                            }
                            else if (hotspotX + pinWidth + 5 > width)
                            {
                                visualSearchHotspot.LabelColumnPosition = LabelColumnPosition.Left;
                                visualSearchHotspot.LabelRowPosition = LabelRowPosition.Center;
                                // Near the right edge, the label goes to the left, and the box
                                // shifts left by the label width so the pin stays on its point.
                                hotspotX = hotspotX - labelBlockWidth;
                            }
                            else
                            {
                                // Neither edge is too close, so center the label above or below the pin.
                                visualSearchHotspot.LabelColumnPosition = LabelColumnPosition.Center;
                                // The right side of this test is the bottom edge of the vertically
                                // centered image, minus the pin height and 20. For example, height
                                // 600, viewHeight 400 and pinHeight 60 give a threshold of 420;
                                // pins below it get the label above.
                                visualSearchHotspot.LabelRowPosition = hotspotY > viewHeight + ((height - viewHeight) / 2) - (pinHeight + 20) ? LabelRowPosition.Above : LabelRowPosition.Below;
                                // Shifts the box so the label block is horizontally centered on
                                // the pin shape.
                                hotspotX = hotspotX - (labelBlockWidth - pinShapeWidth) / 2;

                                if (visualSearchHotspot.LabelRowPosition == LabelRowPosition.Above)
                                {
                                    // When the label is above the pin, the box moves up by the
                                    // label height so the pin stays on its point.
                                    hotspotY = hotspotY - labelBlockHeight;
                                }
                            }
                        }
                        
                        // The box has the hotspot's full measured size, which includes the label
                        // when it is shown.
                        LayoutChildIntoBoundingRegion(visualSearchHotspot, new Rectangle(hotspotX, hotspotY, pinWidth, pinHeight));
                    }
                }
            }
            else if (view is Label label)
            {
                // Hidden labels get no layout pass.
                if (label.IsVisible)
                {
                    // Layout the 'no results found' label to be centered both vertically and horizontally
                    var labelRequest = label.Measure(width, height);
                    // The label spans the full width, so its X offset is always zero.
                    var viewWidthLocal = width;
                    var viewHeightLocal = labelRequest.Request.Height;
                    var adjustedXLocal = (width - viewWidthLocal) / 2;
                    // Centers the label in the gap above the image, using viewHeight from the
                    // image branch. For example, height 600, viewHeight 400 and a label height of
                    // 30 give ((600-400)/2 - 30)/2 = 35.
                    var adjustedYLocal = ((height - viewHeight) / 2 - viewHeightLocal) / 2;

                    LayoutChildIntoBoundingRegion(label, new Rectangle(adjustedXLocal, adjustedYLocal, viewWidthLocal, viewHeightLocal));
                }
            }
        }
    }
}
