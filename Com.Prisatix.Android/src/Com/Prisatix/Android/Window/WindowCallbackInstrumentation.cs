/*
 * Wraps the Java WindowCallbackInstrumentation class so managed code can create one from a list of
 * listener factories and ask it to intercept a Window's callback. The public constructor converts
 * the factory list to a Java list and creates the Java instance in two steps around binding the
 * new handle. InterceptWindowCallback is registered and virtual, so a managed subclass can
 * override it, and Java calls reach that override through n_InterceptWindowCallback. Unlike the
 * listener invokers, method IDs are resolved through the shared static _members table, not through
 * a per-instance class reference.
 */
using System;
using System.Collections.Generic;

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
	[global::Android.Runtime.Register ("com/prisatix/android/window/WindowCallbackInstrumentation", DoNotGenerateAcw=true)]
	public class WindowCallbackInstrumentation : global::Java.Lang.Object {
		/// <summary>
		/// Static handle of the Java class from _members; there is no per-instance class reference
		/// in this type.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return WindowCallbackInstrumentation._members.JniPeerType.PeerReference.Handle;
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
			// Always the static Java class from _members, unlike the interface invokers, which
			// return each object's own class.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer states whether this wrapper takes ownership of
		/// javaReference.
		/// </summary>
		protected WindowCallbackInstrumentation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static Delegate? cb_interceptWindowCallback_Landroid_view_Window_;
		[global::Android.Runtime.Register ("interceptWindowCallback", "(Landroid/view/Window;)V", "GetInterceptWindowCallback_Landroid_view_Window_Handler")]
		public virtual unsafe void InterceptWindowCallback (global::Android.Views.Window? window)
		{
			// Name plus JNI signature, used by _members as the key for finding and caching the
			// method ID.
			const string __id = "interceptWindowCallback.(Landroid/view/Window;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (window);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the managed Window wrapper, and so its handle, from being collected before
				// the native call has returned.
				GC.KeepAlive (window);
			}
		}


		/// <summary>
		/// Creates the delegate for n_InterceptWindowCallback on the first request and reuses it
		/// from the static field afterwards.
		/// </summary>
		static Delegate GetInterceptWindowCallback_Landroid_view_Window_Handler ()
		{
			if (cb_interceptWindowCallback_Landroid_view_Window_ == null)
				cb_interceptWindowCallback_Landroid_view_Window_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_InterceptWindowCallback_Landroid_view_Window_);
			return cb_interceptWindowCallback_Landroid_view_Window_;
		}

		/// <summary>
		/// Called from Java: window is not null-forgiven, so a null Java Window reaches the managed
		/// method as null.
		/// </summary>
		static void n_InterceptWindowCallback_Landroid_view_Window_ (IntPtr jnienv, IntPtr native__this, IntPtr native_window)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Window.WindowCallbackInstrumentation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var window = global::Java.Lang.Object.GetObject<global::Android.Views.Window> (native_window, JniHandleOwnership.DoNotTransfer);
			__this.InterceptWindowCallback (window);
		}

		[global::Android.Runtime.Register (".ctor", "(Ljava/util/List;)V", "")]
		public unsafe WindowCallbackInstrumentation (global::System.Collections.Generic.IList<global::Com.Prisatix.Android.Window.IWindowListenerFactory> factories) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Local reference to a Java List holding the factories; the finally block deletes it
			// whether creation succeeds or throws.
			var native_factories = global::Android.Runtime.JavaList<global::Com.Prisatix.Android.Window.IWindowListenerFactory>.ToLocalJniHandle (factories);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_factories);
				// StartCreateInstance allocates the Java object for the runtime type, SetHandle
				// binds it to this wrapper and takes ownership of the local reference, and
				// FinishCreateInstance then runs the (Ljava/util/List;)V constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/List;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/List;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_factories);
				// Keeps the managed factory list reachable until the Java constructor has finished
				// using its converted copy.
				GC.KeepAlive (factories);
			}
		}

		/// <summary>
		/// Peer-member table for the Java class name; class_ref, ThresholdClass, ThresholdType and
		/// both instance method calls go through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/prisatix/android/window/WindowCallbackInstrumentation", typeof (WindowCallbackInstrumentation));
	}
}
