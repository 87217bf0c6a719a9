/*
 * Turns Java listener callbacks into a .NET event. The constructor creates a Java-side peer
 * object, and every onRageTap call on that peer reaches OnRageTap. OnRageTap packs the session,
 * rage tap and flag into RageTapEventArgs and raises Handler with the sender stored at
 * construction.
 */
using System;
using Android.Runtime;

namespace Com.Prisatix.Android.Ragetap.Detection {

	[global::Android.Runtime.Register ("mono/com/prisatix/android/ragetap/detection/RageTapListenerImplementor")]
	internal sealed class IRageTapListenerImplementor : global::Java.Lang.Object, global::Com.Prisatix.Android.Ragetap.Detection.IRageTapListener {
		object sender;

		public EventHandler<global::Com.Prisatix.Android.Ragetap.Detection.RageTapEventArgs>? Handler;

		public IRageTapListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/prisatix/android/ragetap/detection/RageTapListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public void OnRageTap (global::Prisatix.Xamarin.Binding.Android.Data.Session? p0, global::Com.Prisatix.Android.Ragetap.Detection.RageTap? p1, bool p2)
		{
			// Copies Handler to a local first, so an unsubscribe between the null check and the
			// call cannot leave it null. With no handler attached, the callback does nothing.
			var __h = Handler;
			if (__h != null)
				__h (sender, new global::Com.Prisatix.Android.Ragetap.Detection.RageTapEventArgs (p0, p1, p2));
		}
		/// <summary>
		/// True once every handler has been removed.
		/// </summary>
		internal static bool __IsEmpty (IRageTapListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
