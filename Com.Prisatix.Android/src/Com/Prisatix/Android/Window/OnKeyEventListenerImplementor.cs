/*
 * Turns the Java OnKeyEventListener interface into a .NET event callback. KeyEventEventArgs
 * carries the KeyEvent. The implementor is a new Java object backed by this managed class, and
 * each onKeyEvent call from Java raises its Handler with the sender fixed at construction.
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
	public class KeyEventEventArgs : global::System.EventArgs
	{
		public KeyEventEventArgs (KeyEvent? p0)
		{
			this.p0 = p0;
		}

		KeyEvent? p0;
		public KeyEvent? P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/prisatix/android/window/OnKeyEventListenerImplementor")]
	internal sealed class IOnKeyEventListenerImplementor : global::Java.Lang.Object, global::Com.Prisatix.Android.Window.IOnKeyEventListener {
		/// <summary>
		/// Passed as the sender on every Handler call; set once in the constructor.
		/// </summary>
		object sender;

		public global::System.EventHandler<KeyEventEventArgs>? Handler;

		/// <summary>
		/// The base call creates the Java peer for the mono-registered class, and
		/// FinishCreateInstance then runs its no-argument constructor on the handle the wrapper now
		/// owns.
		/// </summary>
		public IOnKeyEventListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/prisatix/android/window/OnKeyEventListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
			this.sender = sender;
		}


		public void OnKeyEvent (global::Android.Views.KeyEvent? p0)
		{
			// Reading Handler into a local once means the null check and the call see the same
			// delegate, even if Handler is reassigned in between.
			var __h = Handler;
			if (__h != null)
				__h (sender, new KeyEventEventArgs (p0));
		}

		/// <summary>
		/// True when no handler is attached, so callers can detect a listener whose subscribers are
		/// all gone.
		/// </summary>
		internal static bool __IsEmpty (IOnKeyEventListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
