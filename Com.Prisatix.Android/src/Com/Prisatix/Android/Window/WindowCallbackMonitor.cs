/*
 * Lets C# code call the Java class's startMonitoring and stopMonitoring methods, and lets Java
 * calls to those methods reach managed code. Outgoing calls pack their arguments into JNI argument
 * arrays and invoke the Java method through the shared _members lookup, keyed by name and
 * signature. Incoming calls enter through a static n_ method, which a lazily created delegate
 * exposes to the runtime. That method wraps the raw JNI handles as managed objects and then calls
 * the public virtual method, so a managed override runs when Java invokes the method.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;


namespace Com.Prisatix.Android.Window {
	[global::Android.Runtime.Register ("com/prisatix/android/window/WindowCallbackMonitor", DoNotGenerateAcw=true)]
	public class WindowCallbackMonitor : global::Java.Lang.Object {


		/// <summary>
		/// Holds the delegate for incoming startMonitoring calls; it is built on the first request
		/// and reused afterwards.
		/// </summary>
		static Delegate? cb_startMonitoring_Landroid_app_Application_Landroid_app_Activity_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on StartMonitoring names this method, and the runtime calls it to
		/// get the delegate it binds to the Java native method.
		/// </summary>
		static Delegate GetStartMonitoring_Landroid_app_Application_Landroid_app_Activity_Ljava_util_List_Handler ()
		{
			if (cb_startMonitoring_Landroid_app_Application_Landroid_app_Activity_Ljava_util_List_ == null)
				cb_startMonitoring_Landroid_app_Application_Landroid_app_Activity_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_StartMonitoring_Landroid_app_Application_Landroid_app_Activity_Ljava_util_List_);
			return cb_startMonitoring_Landroid_app_Application_Landroid_app_Activity_Ljava_util_List_;
		}

		/// <summary>
		/// Runs when Java calls startMonitoring on an object with a managed peer. DoNotTransfer
		/// means the wrappers do not take ownership of the JNI references, which belong to the
		/// calling frame. The ! operators only silence nullability warnings, so a null Java
		/// argument reaches StartMonitoring as null.
		/// </summary>
		static void n_StartMonitoring_Landroid_app_Application_Landroid_app_Activity_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_application, IntPtr native_activeActivity, IntPtr native_factories)
		{
			global::Com.Prisatix.Android.Window.WindowCallbackMonitor? __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Window.WindowCallbackMonitor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.App.Application? application = global::Java.Lang.Object.GetObject<global::Android.App.Application> (native_application, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Activity? activeActivity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activeActivity, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<global::Com.Prisatix.Android.Window.IWindowListenerFactory>? factories = global::Android.Runtime.JavaList<global::Com.Prisatix.Android.Window.IWindowListenerFactory>.FromJniHandle (native_factories, JniHandleOwnership.DoNotTransfer)!;
			__this.StartMonitoring (application!, activeActivity!, factories!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Holds the delegate for incoming stopMonitoring calls, created once and then reused like
		/// the start delegate.
		/// </summary>
		static Delegate? cb_stopMonitoring_Landroid_app_Application_;
#pragma warning disable 0169
		static Delegate GetStopMonitoring_Landroid_app_Application_Handler ()
		{
			if (cb_stopMonitoring_Landroid_app_Application_ == null)
				cb_stopMonitoring_Landroid_app_Application_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_StopMonitoring_Landroid_app_Application_);
			return cb_stopMonitoring_Landroid_app_Application_;
		}

		/// <summary>
		/// Incoming path for stopMonitoring. It resolves the managed peer and the application
		/// wrapper without taking ownership, then dispatches to the virtual method.
		/// </summary>
		static void n_StopMonitoring_Landroid_app_Application_ (IntPtr jnienv, IntPtr native__this, IntPtr native_application)
		{
			global::Com.Prisatix.Android.Window.WindowCallbackMonitor? __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Window.WindowCallbackMonitor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.App.Application? application = global::Java.Lang.Object.GetObject<global::Android.App.Application> (native_application, JniHandleOwnership.DoNotTransfer);
			__this.StopMonitoring (application!);
		}
#pragma warning restore 0169

		/// <summary>
		/// JNI class handle of the bound Java class, taken from the shared _members lookup.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1510:Use ArgumentNullException throw helper", Justification = "This is an auto-generated file. It contains code allowing it to build against early API versions of Xamarin.Android.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1510:Use ArgumentNullException throw helper", Justification = "This is an auto-generated file. It contains code allowing it to build against early API versions of Xamarin.Android.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1510:Use ArgumentNullException throw helper", Justification = "This is an auto-generated file. It contains code allowing it to build against early API versions of Xamarin.Android.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Caches the JNI class and method IDs per name and signature string. It is static, so all
		/// instances share it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/window/WindowCallbackMonitor", typeof (WindowCallbackMonitor));

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1510:Use ArgumentNullException throw helper", Justification = "This is an auto-generated file. It contains code allowing it to build against early API versions of Xamarin.Android.")]
		protected WindowCallbackMonitor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe WindowCallbackMonitor () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when the runtime is building a managed peer for an object that
			// Java created. Creating another Java instance at that point would leave the first one
			// without its peer.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() makes a managed subclass construct its own Java counterpart.
			// SetHandle keeps the returned local reference as this object's handle, and
			// FinishCreateInstance then runs the Java no-argument constructor.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		[global::Android.Runtime.Register ("startMonitoring", "(Landroid/app/Application;Landroid/app/Activity;Ljava/util/List;)V", "GetStartMonitoring_Landroid_app_Application_Landroid_app_Activity_Ljava_util_List_Handler")]
		public virtual unsafe void StartMonitoring (global::Android.App.Application application, global::Android.App.Activity activeActivity, global::System.Collections.Generic.IList<global::Com.Prisatix.Android.Window.IWindowListenerFactory> factories)
		{
			// Converts factories into a new local JNI reference to a Java list. That reference
			// must be freed in the finally block whether or not the call throws.
			IntPtr native_factories = global::Android.Runtime.JavaList<global::Com.Prisatix.Android.Window.IWindowListenerFactory>.ToLocalJniHandle (factories);try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null managed argument becomes a null Java reference, not an exception.
				__args [0] = new JniArgumentValue (application == null ? IntPtr.Zero : ((global::Java.Lang.Object) application).Handle);
				__args [1] = new JniArgumentValue (activeActivity == null ? IntPtr.Zero : ((global::Java.Lang.Object) activeActivity).Handle);
				__args [2] = new JniArgumentValue (native_factories);
				// Invokes the method virtually, so an override in a Java subclass runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("startMonitoring.(Landroid/app/Application;Landroid/app/Activity;Ljava/util/List;)V", this, __args);
			} finally {
				// Frees the temporary list reference first. The KeepAlive calls then stop the
				// managed wrappers from being collected, and their Java references released,
				// before the Java call has returned.
				JNIEnv.DeleteLocalRef (native_factories);
				GC.KeepAlive (application);
				GC.KeepAlive (activeActivity);
				GC.KeepAlive (factories);
			}
		}

		[global::Android.Runtime.Register ("stopMonitoring", "(Landroid/app/Application;)V", "GetStopMonitoring_Landroid_app_Application_Handler")]
		public virtual unsafe void StopMonitoring (global::Android.App.Application application)
		{
			// There is only one argument and no temporary reference to free, so the finally block
			// only needs to keep application alive.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (application == null ? IntPtr.Zero : ((global::Java.Lang.Object) application).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("stopMonitoring.(Landroid/app/Application;)V", this, __args);
			} finally {
				GC.KeepAlive (application);
			}
		}

	}
}
