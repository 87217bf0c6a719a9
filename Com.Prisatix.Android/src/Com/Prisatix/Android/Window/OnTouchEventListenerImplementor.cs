/*
 * Presents the Java OnTouchEventListener interface as a .NET event callback. TouchEventEventArgs
 * wraps the MotionEvent. The implementor creates its own Java instance, and each onTouchEvent call
 * from Java invokes Handler, when one is set, with the sender given at construction.
 */
using System;

using Android.Runtime;
using Android.Views;
using Java.Interop;
using Java.Lang;
using Com.Prisatix.Android.DispatcherManager;
using Com.Prisatix.Android.Window;

using JavaObject    = global::Java.Lang.Object;
using JavaException = global::Java.Lang.Exception;

namespace Com.Prisatix.Android.Window
{
	public class TouchEventEventArgs : global::System.EventArgs
	{
		public TouchEventEventArgs (MotionEvent? p0)
		{
			this.p0 = p0;
		}

		MotionEvent? p0;
		public MotionEvent? P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/prisatix/android/window/OnTouchEventListenerImplementor")]
	internal sealed class IOnTouchEventListenerImplementor : global::Java.Lang.Object, global::Com.Prisatix.Android.Window.IOnTouchEventListener {
		/// <summary>
		/// The object reported as sender to every handler call; fixed when the implementor is
		/// built.
		/// </summary>
		object sender;

		public global::System.EventHandler<TouchEventEventArgs>? Handler;

		/// <summary>
		/// A Java instance of the mono-registered class is created for the base object, and
		/// FinishCreateInstance then runs its no-argument constructor on that handle.
		/// </summary>
		public IOnTouchEventListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/prisatix/android/window/OnTouchEventListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
			this.sender = sender;
		}


		public void OnTouchEvent (global::Android.Views.MotionEvent? p0)
		{
			// Handler is copied to a local first so the null check and the invocation use the same
			// delegate even if the field changes meanwhile.
			var __h = Handler;
			if (__h != null)
				__h (sender, new TouchEventEventArgs (p0));
		}

		/// <summary>
		/// Reports whether Handler is null, that is, whether nothing is subscribed to this
		/// listener.
		/// </summary>
		internal static bool __IsEmpty (IOnTouchEventListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
