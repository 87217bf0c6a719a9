/*
 * An ImageView that derives one side of its measured size from the other. When a drawable with a
 * known size is set, it keeps that drawable's aspect ratio. Without one, it uses a square or a 4:6
 * ratio oriented by defaultOrientation. With ImageResizePriority set to Width, the width comes
 * from the spec and the height is computed; with any other value, it is the other way round.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AlmeTix.Shared.Enumerations;
using Orientation = AlmeTix.Shared.Enumerations.Orientation;

namespace AlmeTix.Android.Controls
{
    public class ResizableImageView : ImageView
    {
        private Orientation defaultOrientation;

        public ImageResizePriority ImageResizePriority { get; set; }

        protected ResizableImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ResizableImageView(Context context, Orientation imageOrientation = Orientation.Portrait) : base(context)
        {
            this.defaultOrientation = imageOrientation;
        }

        public ResizableImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            TypedArray a = context.ObtainStyledAttributes(attrs, Resource.Styleable.ResizableImages);
            // Reads the orientation from the XML styleable attribute, defaulting to Portrait.
            defaultOrientation = (Orientation)a.GetInt(Resource.Styleable.ResizableImages_defaultOrientation, (int)Orientation.Portrait);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var width = MeasureSpec.GetSize(widthMeasureSpec);
            var height = MeasureSpec.GetSize(heightMeasureSpec);

            if (Drawable != null && Drawable.IntrinsicWidth > 0 && Drawable.IntrinsicHeight > 0)
            {
                if (ImageResizePriority == ImageResizePriority.Width)
                {
                    // For example, width 300 with a 400×200 drawable gives height 150; integer
                    // division truncates.
                    height = width * Drawable.IntrinsicHeight / Drawable.IntrinsicWidth;
                }
                else
                {
                    width = height * Drawable.IntrinsicWidth / Drawable.IntrinsicHeight;
                }
            }
            else if (defaultOrientation == Orientation.Square)
            {
                // A square takes the spec width as height, whatever the priority.
                height = MeasureSpec.GetSize(widthMeasureSpec);
            }
            else
            {
                // Portrait yields 4 and 6, Landscape swaps them; with Width priority, portrait 400
                // wide becomes 600 tall, landscape 600 wide becomes 400 tall.
                var portraitMeasure = defaultOrientation == Orientation.Landscape ? 6 : 4;
                var landscapeMeasure = defaultOrientation == Orientation.Landscape ? 4 : 6;

                if (ImageResizePriority == ImageResizePriority.Width)
                {
                    height = width * landscapeMeasure / portraitMeasure;
                }
                else
                {
                    width = height * portraitMeasure / landscapeMeasure;
                }
            }

            // The spec modes are not consulted, so the result can exceed the parent's offered
            // size.
            SetMeasuredDimension(width, height);
        }
    }
}
