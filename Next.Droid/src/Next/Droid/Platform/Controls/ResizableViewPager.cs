/*
 * ViewPager whose height is computed from its measured width: 2:1 when isSBC is set, square, 6:4
 * tall for Portrait, or 4:6 for other orientations. The orientation comes from a constructor
 * argument or, when inflated, from the ResizableImages styleable. The base measurement runs first
 * so the pages get measured, then its result is replaced.
 */
using Android.Content;
using Android.Content.Res;
using Android.Util;
using AndroidX.ViewPager.Widget;
using Java.Lang;
using AlmeTix.Android;
using AlmeTix.Shared.Enumerations;
using Orientation = AlmeTix.Shared.Enumerations.Orientation;
using static AlmeTix.Shared.Helpers.Numerics;
using static Android.Views.View;

namespace Next.Droid.Platform.Controls
{
    public class ResizableViewPager : ViewPager
    {
        /// <summary>
        /// When not supplied, this is the enum's zero value.
        /// </summary>
        private readonly Orientation defaultOrientation;
        public bool isSBC;

        public ResizableViewPager(Context context) : base(context)
        {
            // Only this constructor assigns an Id; the others keep the default.
            Id = Rand.Next();
        }

        public ResizableViewPager(Context context, Orientation imageOrientation = default, bool isSBC = false) : base(context)
        {
            defaultOrientation = imageOrientation;
            this.isSBC = isSBC;
        }

        public ResizableViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var attributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.ResizableImages);
            // Reads index 0 of the styleable, with 0 as the value when the attribute is absent.
            defaultOrientation = (Orientation)attributes.GetInt(0, 0);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            try
            {
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

                var width = MeasureSpec.GetSize(widthMeasureSpec);
                // Every branch below overwrites this, so the parent's height constraint has no
                // effect on the result.
                var height = MeasureSpec.GetSize(heightMeasureSpec);

                // isSBC is checked first, so it overrides any orientation.
                if (isSBC)
                {
                    // A width of 1080 gives a height of 540.
                    height = width/2; //this is 2:1 aspect for SBC
                }
                else if (defaultOrientation == Orientation.Square) 
                {
                    // Square: the height equals the width.
                    height = MeasureSpec.GetSize(widthMeasureSpec);
                }
                else
                {
                    var portraitHeight = defaultOrientation == Orientation.Portrait ? 6 : 4;
                    var portraitWidth = defaultOrientation == Orientation.Portrait ? 4 : 6;

                    // Integer maths. With a width of 1080, Portrait gives 1080 * 6 / 4 = 1620, and
                    // any other non-square orientation gives 1080 * 4 / 6 = 720.
                    height = width * portraitHeight / portraitWidth;
                }

                SetMeasuredDimension(width, height);
            }
            catch (IllegalStateException)
            {
                //java.lang.IllegalStateException is thrown if the ViewPager has no PagerAdapter set
            }
        }
    }
}
