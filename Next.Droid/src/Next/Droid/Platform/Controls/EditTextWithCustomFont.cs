/*
 * EditText whose XML constructors read the first attribute of the CustomFonts styleable and turn
 * it into a Typeface through the ITypefaceProvider from the Ioc container, keeping the current
 * bold or italic style. When OverrideInputConnection is set, the keyboard connection is wrapped in
 * a CustomInputConnection that is built once and handed back on later requests.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Platform.Controls;
using Next.Droid.Resources.CustomViews;
using System;
using AlmeTix.Android.Providers;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers.Interfaces;
using GoogleMaterial = Google.Android.Material;
using SupportV4 = AndroidX.Core;

namespace Next.Droid.Platform.Controls
{
	public class EditTextWithCustomFont : EditText
	{
		public  CustomInputConnection inputConnection;

		/// <summary>
		/// A field initializer runs before the base constructor, so the provider already exists
		/// when the XML constructor body calls SetCustomFont.
		/// </summary>
		private readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();
		public bool OverrideInputConnection
		{
			get;
			set;
		}

		protected EditTextWithCustomFont(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public EditTextWithCustomFont(Context context) : this(context, null)
		{
		}

		public EditTextWithCustomFont(Context context, IAttributeSet attrs) : this(context, attrs, 0)
		{
		}

		public EditTextWithCustomFont(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{

			var typedArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.CustomFonts);
			var customFont = typedArray.GetString(0);
			SetCustomFont(customFont);
			// Recycle hands the TypedArray back to the framework, so it has to come after the
			// string is read.
			typedArray.Recycle();

		}

		public override Android.Views.InputMethods.IInputConnection OnCreateInputConnection (Android.Views.InputMethods.EditorInfo outAttrs)
		{
			if(OverrideInputConnection)
			{
				var baseConnection = base.OnCreateInputConnection (outAttrs);
				// Only the first base connection is wrapped; later calls still create a base
				// connection but return the wrapper built around the first one.
				if (inputConnection == null)
					inputConnection = new CustomInputConnection (baseConnection, true, this);
			   return inputConnection;
			}
			else
			   return base.OnCreateInputConnection(outAttrs);

		}


		[Obsolete("Custom font should be applied on the page that this control is used.")]
		public void SetCustomFont(string asset)
		{
			SetCustomFont(GetTPFont(asset));
		}

		[Obsolete("Custom font should be applied on the page that this control is used.")]
		protected void SetCustomFont(Typeface tf)
		{

			var currentStyle = TypefaceStyle.Normal;

			// This is true only when a typeface is already set, so a null Typeface keeps the
			// Normal style.
			if (Typeface is Typeface)
			{
				currentStyle = Typeface.Style;
			}

			SetTypeface(tf, currentStyle);

		}

		[Obsolete("Custom font should be applied on the page that this control is used.")]
		private Typeface GetTPFont(string asset)
		{
            return _typefaceProvider.GetTypeface(asset);
		}
	}
}
