/*
 * Wraps a Java WindowListenerFactory object so managed code can ask it for key and touch
 * listeners, and lets Java call a managed factory. Calls in the managed-to-Java direction look up
 * the method ID once per instance on the object's concrete class. They call the method through JNI
 * and wrap the returned local reference, taking ownership of it. Calls in the Java-to-managed
 * direction wrap the incoming handles without ownership, run the managed factory method, and hand
 * its result back as a new local JNI handle. A global reference to the concrete class is created
 * in the constructor and freed in Dispose.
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
	/// <summary>
/// <para>Factory interface which is used to generate an implementation of <c> OnTouchEventListener </c> . </para>
/// </summary>
	[global::Android.Runtime.Register ("com/prisatix/android/window/WindowListenerFactory", DoNotGenerateAcw=true)]
	internal class IWindowListenerFactoryInvoker : global::Java.Lang.Object, IWindowListenerFactory {
		/// <summary>
		/// Interface class handle from _members; Validate checks incoming handles against it.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return IWindowListenerFactoryInvoker._members.JniPeerType.PeerReference.Handle;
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
			// The concrete class captured in the constructor rather than the interface class.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's own class; both method ID lookups depend on it,
		/// and Dispose zeroes it.
		/// </summary>
		IntPtr class_ref;

		public static IWindowListenerFactory GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IWindowListenerFactory> (handle, transfer);
		}

		/// <summary>
		/// Called as the base constructor argument, so an object that does not implement
		/// WindowListenerFactory is rejected with InvalidCastException before the wrapper takes the
		/// handle.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.prisatix.android.window.WindowListenerFactory"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing after the delete keeps a repeated Dispose from freeing the global reference
			// twice.
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IWindowListenerFactoryInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class reference from GetObjectClass is local and short-lived, so it is promoted
			// to a global reference and the local copy deleted straight away.
			var jniClass = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (jniClass);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (jniClass);
		}


		/// <summary>
		/// Cached delegate for the no-argument Java-to-managed callback, built on first request by
		/// the method below.
		/// </summary>
		static Delegate cb_generateOnKeyEventListener;
		static Delegate GetGenerateOnKeyEventListenerHandler ()
		{
			if (cb_generateOnKeyEventListener == null)
				cb_generateOnKeyEventListener = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GenerateOnKeyEventListener);
			return cb_generateOnKeyEventListener;
		}

		/// <summary>
		/// Java receives the managed result as this method's return value, so ToLocalJniHandle
		/// hands back a fresh local reference for the returned listener's Java object.
		/// </summary>
		static IntPtr n_GenerateOnKeyEventListener (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<IWindowListenerFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.GenerateOnKeyEventListener ());
		}

		/// <summary>
		/// Zero until the first GenerateOnKeyEventListener call resolves the method ID on
		/// class_ref.
		/// </summary>
		IntPtr id_generateOnKeyEventListener;
		public global::Com.Prisatix.Android.Window.IOnKeyEventListener GenerateOnKeyEventListener ()
		{
			if (id_generateOnKeyEventListener == IntPtr.Zero)
				id_generateOnKeyEventListener = JNIEnv.GetMethodID (class_ref, "generateOnKeyEventListener", "()Lcom/prisatix/android/window/OnKeyEventListener;");
			// CallObjectMethod returns a local reference; TransferLocalRef lets the resulting
			// wrapper take ownership of it instead of leaving it open in the current frame.
			return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Window.IOnKeyEventListener> (JNIEnv.CallObjectMethod (Handle, id_generateOnKeyEventListener), JniHandleOwnership.TransferLocalRef)!;
		}

		/// <summary>
		/// Cached delegate for the callback that takes a Window, created once on first request.
		/// </summary>
		static Delegate cb_generateOnTouchEventListener_Landroid_view_Window_;
		static Delegate GetGenerateOnTouchEventListener_Landroid_view_Window_Handler ()
		{
			if (cb_generateOnTouchEventListener_Landroid_view_Window_ == null)
				cb_generateOnTouchEventListener_Landroid_view_Window_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GenerateOnTouchEventListener_Landroid_view_Window_);
			return cb_generateOnTouchEventListener_Landroid_view_Window_;
		}

		/// <summary>
		/// Both incoming handles stay owned by Java, hence DoNotTransfer. The listener the managed
		/// factory builds for the window is returned to Java as a new local handle.
		/// </summary>
		static IntPtr n_GenerateOnTouchEventListener_Landroid_view_Window_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<IWindowListenerFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Android.Views.Window> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.GenerateOnTouchEventListener (p0));
		}

		/// <summary>
		/// Per-instance method ID for generateOnTouchEventListener, resolved against class_ref on
		/// first use.
		/// </summary>
		IntPtr id_generateOnTouchEventListener_Landroid_view_Window_;
		public global::Com.Prisatix.Android.Window.IOnTouchEventListener GenerateOnTouchEventListener (global::Android.Views.Window? p0)
		{
			if (id_generateOnTouchEventListener_Landroid_view_Window_ == IntPtr.Zero)
				id_generateOnTouchEventListener_Landroid_view_Window_ = JNIEnv.GetMethodID (class_ref, "generateOnTouchEventListener", "(Landroid/view/Window;)Lcom/prisatix/android/window/OnTouchEventListener;");
			// The window is passed as the single JValue argument. The returned local reference is
			// handed to the listener wrapper with TransferLocalRef, so the wrapper owns it.
			return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Window.IOnTouchEventListener> (JNIEnv.CallObjectMethod (Handle, id_generateOnTouchEventListener_Landroid_view_Window_, new JValue (p0)), JniHandleOwnership.TransferLocalRef)!;
		}

		/// <summary>
		/// Ties this type to the Java interface name; java_class_ref and ThresholdType come from
		/// this table.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/prisatix/android/window/WindowListenerFactory", typeof (IWindowListenerFactoryInvoker));
	}
}
