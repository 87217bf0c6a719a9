using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Window {

	[global::Android.Runtime.Register ("com/prisatix/android/window/OnKeyEventListener", "", "Com.Prisatix.Android.Window.IOnKeyEventListenerInvoker")]
	public partial interface IOnKeyEventListener : IJavaObject, IJavaPeerable {
		[global::Android.Runtime.Register ("onKeyEvent", "(Landroid/view/KeyEvent;)V", "GetOnKeyEvent_Landroid_view_KeyEvent_Handler:Com.Prisatix.Android.Window.IOnKeyEventListenerInvoker, Prisatix.Xamarin.Binding.Android")]
		void OnKeyEvent (global::Android.Views.KeyEvent p0);
	}
}
