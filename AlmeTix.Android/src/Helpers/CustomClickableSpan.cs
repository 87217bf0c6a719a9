/*
 * Runs a supplied Action when the user taps a span of text, through ClickableSpan's click
 * callback.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using AttributeSet = Android.Util.IAttributeSet;
using Object = Java.Lang.Object;

namespace AlmeTix.Android.Helpers
{
    public class CustomClickableSpan : ClickableSpan
    {
        Action _clickAction;

        /// <summary>
        /// The Xamarin runtime uses this to wrap an existing Java object, and it leaves
        /// _clickAction unset.
        /// </summary>
        protected CustomClickableSpan(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public CustomClickableSpan(Action clickAction)
        {
            _clickAction = clickAction;
        }
        public override void OnClick(View widget)
        {
            // A null action throws here when tapped.
            _clickAction();
        }
    }
}
