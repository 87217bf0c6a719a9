/*
 * Sizes an ImageView to keep an aspect ratio. When the drawable has a positive intrinsic size, the
 * missing dimension follows the drawable's proportions. Otherwise it falls back to a fixed shape
 * (square, landscape 6:4 or portrait 4:6) set by the constructors and read in OnMeasure.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using AlmeTix.Shared.Enumerations;
using Orientation = AlmeTix.Shared.Enumerations.Orientation;
using Android.Content.Res;
using Android.Views;
using AImageView = Android.Widget.ImageView;

namespace Next.Droid.Platform.Controls
{
    public class ResizableImageView : AImageView
    {

        /// <summary>
        /// Left at its default value by the IntPtr constructor, which sets nothing.
        /// </summary>
        Orientation defaultOrientation;

        protected ResizableImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ResizableImageView(Context context, Orientation defaultOrientation = Orientation.Portrait) : base(context)
        {
            this.defaultOrientation = defaultOrientation;
        }

        public ResizableImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            TypedArray styledAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.ResizableImages);
            // Reads the first attribute of the styleable, with 0 as the fallback when it is
            // absent.
            defaultOrientation = (Orientation)styledAttributes.GetInt(0, 0);
        }

        public ResizableImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            TypedArray styledAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.ResizableImages);
            defaultOrientation = (Orientation)styledAttributes.GetInt(0, 0);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int width = View.MeasureSpec.GetSize(widthMeasureSpec);
            int height = View.MeasureSpec.GetSize(heightMeasureSpec);

            if (this.Drawable != null && this.Drawable.IntrinsicWidth > 0
                    && this.Drawable.IntrinsicHeight > 0)
            {
                // If we have an set dimension 
                if (width > 0)
                {
                    // Width wins when both are set, and integer division truncates: width 300 with
                    // a 200x100 drawable gives height 150.
                    height = width * this.Drawable.IntrinsicHeight
                            / this.Drawable.IntrinsicWidth;
                }
                else if (height > 0)
                {
                    width = height * this.Drawable.IntrinsicWidth
                            / this.Drawable.IntrinsicHeight;
                }
            }
            else
            {
                if (this.defaultOrientation == Orientation.Square)
                {
                    // Copies the width even when it is 0, so an unconstrained width yields a 0x0
                    // square.
                    height = View.MeasureSpec.GetSize(widthMeasureSpec);
                }
                else
                {
                    // a:b is width to height.
                    int a = this.defaultOrientation == Orientation.Landscape ? 6 : 4;
                    int b = this.defaultOrientation == Orientation.Landscape ? 4 : 6;

                    // Fills in only when exactly one side is 0; two nonzero sizes are kept as
                    // given.
                    if (width > 0 && height == 0)
                    {
                        // Portrait example: width 400 gives height 400*6/4 = 600.
                        height = width * b / a;
                    }
                    else if (width == 0 && height > 0)
                    {
                        width = height * a / b;
                    }
                }
            }

            // Measure-spec modes are ignored, so the sizes are used without clamping to AT_MOST
            // limits.
            SetMeasuredDimension(width, height);
        }
    }
}
