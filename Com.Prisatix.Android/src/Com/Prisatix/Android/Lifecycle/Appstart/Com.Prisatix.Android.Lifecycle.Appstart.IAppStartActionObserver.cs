/*
 * Wraps a Java object that implements the AppStartActionObserver interface, so that managed code
 * can call its onAppStartCompleted method. The handle is checked against the interface before the
 * base constructor runs. The constructor then holds a global reference to the object's actual
 * class, which is used to look up the method ID once per instance. A static handler and trampoline
 * let Java call a managed implementation of the same interface.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Prisatix.Android.Lifecycle.Appstart {
	[Register ("com/prisatix/android/lifecycle/appstart/AppStartActionObserver", DoNotGenerateAcw=true)]
	internal class IAppStartActionObserverInvoker : global::Java.Lang.Object, IAppStartActionObserver {
		/// <summary>
		/// A global reference to the runtime class of the wrapped object. The constructor sets it
		/// and Dispose releases it.
		/// </summary>
		IntPtr class_ref;

		public static new IAppStartActionObserver? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			// Returns the managed object already registered for the handle, or builds a suitable
			// wrapper, as IAppStartActionObserver.
			return global::Java.Lang.Object.GetObject<IAppStartActionObserver> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs before the base constructor. A handle whose object does not implement the
			// interface is rejected with an InvalidCastException that names its real Java class.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.prisatix.android.lifecycle.appstart.AppStartActionObserver"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Releases the global class reference just once. Zeroing the field afterwards makes a
			// second Dispose call skip the delete.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IAppStartActionObserverInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which lives only for the current JNI
			// frame. It is promoted to a global reference and the local one is freed at once.
			IntPtr local_ref  = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_onAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_;
		/// <summary>
		/// The interface class itself, as opposed to class_ref, which is the implementing class.
		/// Validate checks handles against it.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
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
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		static Delegate GetOnAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_Handler ()
		{
			if (cb_onAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_ == null)
				cb_onAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_);
			return cb_onAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_;
		}

		/// <summary>
		/// Used when Java calls onAppStartCompleted on a managed implementation. It resolves both
		/// handles without taking ownership and forwards the call.
		/// </summary>
		static void n_OnAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IAppStartActionObserver __this = global::Java.Lang.Object.GetObject<IAppStartActionObserver> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			AppStartAction p0 = global::Java.Lang.Object.GetObject<AppStartAction> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnAppStartCompleted (p0);
		}

#pragma warning disable 0169
		IntPtr id_onAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_;
		// Metadata.xml XPath method reference: path="/package[@name='com.prisatix.android.lifecycle.appstart']/interface[@name='AppStartActionObserver']/method[@name='onAppStartCompleted' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.lifecycle.appstart.AppStartAction']]"
		public unsafe void OnAppStartCompleted (Com.Prisatix.Android.Lifecycle.Appstart.AppStartAction? p0)
		{
			// The method ID is looked up on the object's actual class the first time the method is
			// called, then cached in this instance's field.
			if (id_onAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_ == IntPtr.Zero)
				id_onAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_ = JNIEnv.GetMethodID (class_ref, "onAppStartCompleted", "(Lcom/prisatix/android/lifecycle/appstart/AppStartAction;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// A plain virtual JNI call, so the implementing Java class's override runs. A null p0
			// reaches Java as null.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onAppStartCompleted_Lcom_prisatix_android_lifecycle_appstart_AppStartAction_, __args);
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps the Java interface name to this wrapper type. java_class_ref and ThresholdType read
		/// from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/lifecycle/appstart/AppStartActionObserver", typeof (IAppStartActionObserverInvoker));
	}
}
