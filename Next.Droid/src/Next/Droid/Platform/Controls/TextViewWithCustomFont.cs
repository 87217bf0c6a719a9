/*
 * Text view that reads a font name from the CustomFonts styleable and applies the typeface the
 * injected provider returns, keeping the current bold or italic style. It also reads a boolean
 * attribute into FilterButtonIsShowMore. The public constructors chain to the three-argument one,
 * so each of them performs these reads; the JNI handle constructor skips them.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid;
using AlmeTix.Android.Providers;
using AlmeTix.Shared;

namespace Next.Droid.Platform.Controls
{
    public class TextViewWithCustomFont : TextView
    {
        public bool FilterButtonIsShowMore;
        /// <summary>
        /// Resolved during field initialisation, before the constructor body calls SetCustomFont.
        /// </summary>
        private readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();

        protected TextViewWithCustomFont(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public TextViewWithCustomFont(Context context) : this(context, null)
        {
        }

        public TextViewWithCustomFont(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public TextViewWithCustomFont(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            var attr = context.ObtainStyledAttributes(attrs, Resource.Styleable.CustomFonts);
            var customFont = attr.GetString(Resource.Styleable.CustomFonts_fontName);
            // Stays false when the layout does not set the attribute.
            FilterButtonIsShowMore = attr.GetBoolean(Resource.Styleable.CustomFonts_fontBoolean, false);
            SetCustomFont(customFont);
            // Recycled only after both attributes have been read.
            attr.Recycle();
        }

        [Obsolete("Custom font should be applied on the page that this control is used.")]
        public void SetCustomFont(String asset)
        {
            SetCustomFont(GetTPFont(asset));
        }

        [Obsolete("Custom font should be applied on the page that this control is used.")]
        protected void SetCustomFont(Typeface tf)
        {
            // Normal is used only when no typeface is set yet; otherwise the existing style
            // carries over to the new font.
            var currentStyle = TypefaceStyle.Normal;
            if (Typeface != null)
            {
                currentStyle = Typeface.Style;
            }
            SetTypeface(tf, currentStyle);
        }

        [Obsolete("Custom font should be applied on the page that this control is used.")]
        private Typeface GetTPFont(String asset)
        {
            return _typefaceProvider.GetTypeface(asset);
        }
    }
}
