/*
 * Android button that, when built from layout XML, reads a font name from the CustomFonts
 * styleable and applies the typeface the injected provider returns for it. The public constructors
 * all chain to the three-argument one, so each of them runs that attribute read; the JNI handle
 * constructor skips it.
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
    public class ButtonWithCustomFont : Button
    {
        /// <summary>
        /// Resolved from the container during field initialisation, which runs before any
        /// constructor body, so the provider is ready when the constructor calls SetCustomFont.
        /// </summary>
        private readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();

        protected ButtonWithCustomFont(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ButtonWithCustomFont(Context context) : this(context, null)
        {
        }

        public ButtonWithCustomFont(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public ButtonWithCustomFont(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            var attributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.CustomFonts);
            var customFont = attributes.GetString(Resource.Styleable.CustomFonts_fontName);
            SetCustomFont(customFont);
            // Recycle frees the pooled attribute array, so it must come after GetString has read
            // the font name.
            attributes.Recycle();
        }

        [Obsolete("Custom font should be applied on the page that this control is used.")]
        public void SetCustomFont(String asset)
        {
            SetCustomFont(GetTPFont(asset));
        }

        [Obsolete("Custom font should be applied on the page that this control is used.")]
        protected void SetCustomFont(Typeface tf)
        {
            // Normal is used only when no typeface is set yet; otherwise the current style is
            // carried over, so a button styled bold stays bold in the new font.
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
