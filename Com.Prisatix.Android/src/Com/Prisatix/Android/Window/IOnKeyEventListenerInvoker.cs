/*
 * Wraps a Java object that implements the OnKeyEventListener interface so managed code can call
 * its onKeyEvent method through JNI. It also provides the static callback through which Java
 * reaches a managed implementation. The constructor checks the handle's Java type and keeps a
 * global reference to the object's concrete class. OnKeyEvent uses that class to look up the
 * method ID on first use and then caches it. Dispose frees the class reference before the base
 * object releases the object handle.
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
	/// <java-name>com/prisatix/android/window/OnKeyEventListener</java-name>
	[global::Android.Runtime.Register ("com/prisatix/android/window/OnKeyEventListener", DoNotGenerateAcw=true)]
	internal class IOnKeyEventListenerInvoker : global::Java.Lang.Object, IOnKeyEventListener {
		/// <summary>
		/// Handle of the Java interface class, resolved through _members; Validate tests incoming
		/// handles against it, not against the concrete class.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return IOnKeyEventListenerInvoker._members.JniPeerType.PeerReference.Handle;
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
			// Returns the concrete class of this wrapped object, not the interface class that
			// java_class_ref gives.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's concrete Java class; set once in the
		/// constructor, used for method ID lookup, and zeroed in Dispose.
		/// </summary>
		IntPtr class_ref;

		public static IOnKeyEventListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IOnKeyEventListener> (handle, transfer);
		}

		/// <summary>
		/// Runs as the base constructor argument, so a handle whose object does not implement the
		/// interface is rejected with InvalidCastException, naming its real class, before any
		/// wrapper state exists.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.prisatix.android.window.OnKeyEventListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Because the field is zeroed right after, a repeated Dispose skips the delete instead
			// of freeing the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IOnKeyEventListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference that is only valid within the current native
			// frame. It is promoted to a global reference so class_ref outlives this call, and the
			// local one is freed at once.
			var jniClass = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (jniClass);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (jniClass);
		}

		static Delegate? cb_onKeyEvent_Landroid_view_KeyEvent_;
		/// <summary>
		/// Zero means the onKeyEvent method ID is not resolved yet; it is cached per instance
		/// because it is looked up on this object's own class.
		/// </summary>
		IntPtr id_onKeyEvent_Landroid_view_KeyEvent_;
		/// <summary>
		/// Target of calls from Java into a managed implementation: both raw handles are mapped to
		/// managed objects without taking ownership, since Java still owns them, and the event is
		/// forwarded.
		/// </summary>
		static void n_OnKeyEvent_Landroid_view_KeyEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Window.IOnKeyEventListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.OnKeyEvent (p0);
		}

		public unsafe void OnKeyEvent (global::Android.Views.KeyEvent? p0)
		{
			if (id_onKeyEvent_Landroid_view_KeyEvent_ == IntPtr.Zero)
				id_onKeyEvent_Landroid_view_KeyEvent_ = JNIEnv.GetMethodID (class_ref, "onKeyEvent", "(Landroid/view/KeyEvent;)V");
			// A single stack slot holds the one KeyEvent argument, matching the
			// (Landroid/view/KeyEvent;)V signature used for the lookup above.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_onKeyEvent_Landroid_view_KeyEvent_, __args);
		}

		/// <summary>
		/// Builds the delegate around n_OnKeyEvent on the first request and stores it in the static
		/// field, so every later request returns the same delegate.
		/// </summary>
		static Delegate GetOnKeyEvent_Landroid_view_KeyEvent_Handler ()
		{
			if (cb_onKeyEvent_Landroid_view_KeyEvent_ == null)
				cb_onKeyEvent_Landroid_view_KeyEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnKeyEvent_Landroid_view_KeyEvent_);
			return cb_onKeyEvent_Landroid_view_KeyEvent_;
		}

		/// <summary>
		/// Peer-member table binding this type to the Java interface name; java_class_ref and
		/// ThresholdType both read from it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/prisatix/android/window/OnKeyEventListener", typeof (IOnKeyEventListenerInvoker));
	}
}
