/*
 * Exposes a Java monitor object to managed code and forwards its two operations, StartMonitoring
 * and StopMonitoring, to the Java methods of the same names through JNI. Calls also run the other
 * way: Java reaches a managed override through the static n_ callbacks, which the Register
 * attributes connect via the handler getters. Every JNI lookup goes through the single static
 * _members table, keyed by the Java class name and this managed type. The public constructor
 * creates a new Java instance, while the protected one wraps an existing Java object.
 */
using Android.App;
using Android.Runtime;
using Prisatix.Xamarin.Binding.Android;
using Java.Interop;

using System;

using Object = Java.Lang.Object;

namespace Com.Prisatix.Android.Lifecycle {
	/// <summary>
	/// Binds this type to the named Java class; DoNotGenerateAcw means no Java wrapper class is
	/// produced for it, so that Java class must already exist.
	/// </summary>
	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/ActivityLifecycleMonitor", DoNotGenerateAcw=true)]
	public class ActivityLifecycleMonitor : Object
	{
		/// <summary>
		/// Per-type cache of the Java class reference and method IDs, shared by all instances; each
		/// call below looks up its method by a "name.signature" key.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/lifecycle/ActivityLifecycleMonitor", typeof (ActivityLifecycleMonitor));

		internal static IntPtr class_ref { get { return _members.JniPeerType.PeerReference.Handle; } }
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this peer takes over the given JNI
		/// reference or only borrows it.
		/// </summary>
		protected ActivityLifecycleMonitor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Created on first request and then reused, so the runtime binds a single delegate for
		/// this method.
		/// </summary>
		static Delegate? cb_startMonitoring_Landroid_app_Application_Lcom_prisatix_android_agent_TimeLineProvider_;
#pragma warning disable 0169
		static Delegate GetStartMonitoring_Landroid_app_Application_Lcom_prisatix_android_agent_TimeLineProvider_Handler ()
		{
			if (cb_startMonitoring_Landroid_app_Application_Lcom_prisatix_android_agent_TimeLineProvider_ == null)
				cb_startMonitoring_Landroid_app_Application_Lcom_prisatix_android_agent_TimeLineProvider_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_StartMonitoring_Landroid_app_Application_Lcom_prisatix_android_agent_TimeLineProvider_);
			return cb_startMonitoring_Landroid_app_Application_Lcom_prisatix_android_agent_TimeLineProvider_;
		}

		/// <summary>
		/// Java calls this when the method is overridden in managed code; it maps the raw handles
		/// back to managed peers without taking ownership (DoNotTransfer) and dispatches virtually
		/// so the override runs.
		/// </summary>
		static void n_StartMonitoring_Landroid_app_Application_Lcom_prisatix_android_agent_TimeLineProvider_ (IntPtr jnienv, IntPtr native__this, IntPtr native_application, IntPtr native_timeLineProvider)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Lifecycle.ActivityLifecycleMonitor?> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var application = global::Java.Lang.Object.GetObject<global::Android.App.Application?> (native_application, JniHandleOwnership.DoNotTransfer);
			var timeLineProvider = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.TimeLineProvider?> (native_timeLineProvider, JniHandleOwnership.DoNotTransfer);
			__this.StartMonitoring (application!, timeLineProvider!);
		}
#pragma warning restore 0169

		/// <summary>
		/// The third argument names the handler getter above, which links a Java call to a managed
		/// override of this method.
		/// </summary>
		[Register ("startMonitoring", "(Landroid/app/Application;Lcom/prisatix/android/agent/TimeLineProvider;)V", "GetStartMonitoring_Landroid_app_Application_Lcom_prisatix_android_agent_TimeLineProvider_Handler")]
		public virtual unsafe void StartMonitoring (global::Android.App.Application? application, global::Prisatix.Xamarin.Binding.Android.TimeLineProvider? timeLineProvider)
		{
			// Lookup key: Java method name, a dot, then the JNI signature; it must match the Java
			// method exactly or the lookup fails.
			const string __id = "startMonitoring.(Landroid/app/Application;Lcom/prisatix/android/agent/TimeLineProvider;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null argument reaches Java as a null reference (IntPtr.Zero).
				__args [0] = new JniArgumentValue (application == null ? IntPtr.Zero : ((global::Java.Lang.Object) application).Handle);
				__args [1] = new JniArgumentValue ((timeLineProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timeLineProvider).Handle);
				// Chooses a virtual or non-virtual JNI call depending on whether this object is a
				// managed subclass, so an override that calls base does not loop back into itself.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the managed wrappers, and so the handles read above, from being collected
				// until the Java call has returned.
				global::System.GC.KeepAlive (application);
				global::System.GC.KeepAlive (timeLineProvider);
			}
		}

		static Delegate? cb_stopMonitoring_Landroid_app_Application_;
#pragma warning disable 0169
		static Delegate GetStopMonitoring_Landroid_app_Application_Handler ()
		{
			if (cb_stopMonitoring_Landroid_app_Application_ == null)
				cb_stopMonitoring_Landroid_app_Application_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_StopMonitoring_Landroid_app_Application_);
			return cb_stopMonitoring_Landroid_app_Application_;
		}

		/// <summary>
		/// Same path as the start callback, with the single application argument.
		/// </summary>
		static void n_StopMonitoring_Landroid_app_Application_ (IntPtr jnienv, IntPtr native__this, IntPtr native_application)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Lifecycle.ActivityLifecycleMonitor?> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var application = global::Java.Lang.Object.GetObject<global::Android.App.Application?> (native_application, JniHandleOwnership.DoNotTransfer);
			__this.StopMonitoring (application!);
		}
#pragma warning restore 0169

		[Register ("stopMonitoring", "(Landroid/app/Application;)V", "GetStopMonitoring_Landroid_app_Application_Handler")]
		public virtual unsafe void StopMonitoring (global::Android.App.Application? application)
		{
			const string __id = "stopMonitoring.(Landroid/app/Application;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (application == null ? IntPtr.Zero : ((global::Java.Lang.Object) application).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (application);
			}
		}

		[Register (".ctor", "()V", "")]
		public unsafe ActivityLifecycleMonitor () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When Java itself created this object for a managed subclass, the handle is already
			// set and no second Java instance must be made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The order matters: StartCreateInstance creates the Java object for the runtime
				// type, SetHandle takes over its local reference, and only then can
				// FinishCreateInstance complete the ()V constructor on this peer.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}
}
