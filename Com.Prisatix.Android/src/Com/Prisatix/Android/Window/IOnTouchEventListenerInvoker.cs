/*
 * Wraps a Java object that implements the OnTouchEventListener interface so managed code can
 * forward MotionEvents to it through JNI. It also exposes the static entry point Java uses to call
 * a managed implementation. On construction it verifies the handle's type and keeps a global
 * reference to the object's concrete class. OnTouchEvent resolves its method ID against that class
 * once and caches it. Dispose frees the class reference before the base class releases the object
 * handle.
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
	/// <java-name>com/prisatix/android/window/OnTouchEventListener</java-name>
	[global::Android.Runtime.Register ("com/prisatix/android/window/OnTouchEventListener", DoNotGenerateAcw=true)]
	internal class IOnTouchEventListenerInvoker : global::Java.Lang.Object, IOnTouchEventListener {
		/// <summary>
		/// Handle of the Java interface class from _members, used only to type-check handles in
		/// Validate.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return IOnTouchEventListenerInvoker._members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// The concrete class captured in the constructor, not the interface class.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global class reference owned by this instance: created in the constructor, required for
		/// method ID lookup, and released and zeroed in Dispose.
		/// </summary>
		IntPtr class_ref;

		public static IOnTouchEventListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IOnTouchEventListener> (handle, transfer);
		}

		/// <summary>
		/// Evaluated before the base constructor runs, so a handle to an object that does not
		/// implement OnTouchEventListener throws InvalidCastException, naming the actual Java
		/// class, and no wrapper is built.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.prisatix.android.window.OnTouchEventListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing the field after the delete lets Dispose run again without freeing the
			// reference a second time.
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IOnTouchEventListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference would expire when the native frame ends, so it is copied
			// into a global reference and the local reference deleted immediately.
			var jniClass = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (jniClass);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (jniClass);
		}

		static Delegate? cb_onTouchEvent_Landroid_view_MotionEvent_;
		/// <summary>
		/// Per-instance method ID cache; zero until the first OnTouchEvent call resolves it on this
		/// object's class.
		/// </summary>
		IntPtr id_onTouchEvent_Landroid_view_MotionEvent_;
		/// <summary>
		/// Entry point for Java calling onTouchEvent on a managed implementation: both handles are
		/// wrapped with DoNotTransfer because Java keeps ownership, and the call is forwarded to
		/// the managed listener.
		/// </summary>
		static void n_OnTouchEvent_Landroid_view_MotionEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Window.IOnTouchEventListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.OnTouchEvent (p0);
		}

		public unsafe void OnTouchEvent (global::Android.Views.MotionEvent? p0)
		{
			if (id_onTouchEvent_Landroid_view_MotionEvent_ == IntPtr.Zero)
				id_onTouchEvent_Landroid_view_MotionEvent_ = JNIEnv.GetMethodID (class_ref, "onTouchEvent", "(Landroid/view/MotionEvent;)V");
			// One stack-allocated argument slot carries the MotionEvent, matching the
			// (Landroid/view/MotionEvent;)V signature.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_onTouchEvent_Landroid_view_MotionEvent_, __args);
		}

		/// <summary>
		/// Creates the delegate for n_OnTouchEvent once and caches it statically, so later requests
		/// return the same instance.
		/// </summary>
		static Delegate GetOnTouchEvent_Landroid_view_MotionEvent_Handler ()
		{
			if (cb_onTouchEvent_Landroid_view_MotionEvent_ == null)
				cb_onTouchEvent_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnTouchEvent_Landroid_view_MotionEvent_);
			return cb_onTouchEvent_Landroid_view_MotionEvent_;
		}

		/// <summary>
		/// Binds this type to the Java interface name; the class handle and ThresholdType are
		/// derived from it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/prisatix/android/window/OnTouchEventListener", typeof (IOnTouchEventListenerInvoker));
	}
}
