/*
 * Wraps a Java class so managed code can call its three lifecycle callbacks and Java can reach
 * managed overrides of them. Each callback has three parts. A public virtual method turns its
 * arguments into JNI handles and invokes the Java method. A static n_ method, reached through the
 * registered connector, turns raw handles back into managed objects and calls the virtual method.
 * A Get...Handler method hands out a cached delegate to that n_ method. All lookups go through the
 * one static _members table, and the parameterless constructor creates a Java instance only when
 * no handle is attached yet.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Lifecycle.Appstart {
	[global::Android.Runtime.RegisterAttribute ("com/prisatix/android/lifecycle/appstart/ApplicationStartMonitor", DoNotGenerateAcw=true)]
	public class ApplicationStartMonitor : global::Java.Lang.Object {

		/// <summary>
		/// Reads the JNI class handle from the shared _members table; "new" hides the member
		/// inherited from Java.Lang.Object.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Both threshold members come from _members, so they name this class's Java type and
			// ApplicationStartMonitor itself.
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating a new Java object; transfer states
		/// whether this wrapper takes over that reference.
		/// </summary>
		protected ApplicationStartMonitor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static Delegate? cb_onAgentShutdown_Landroid_app_Application_;
		/// <summary>
		/// The delegate is built on the first request and the cached one is returned after that, so
		/// each callback has one delegate per process.
		/// </summary>
		static Delegate GetOnAgentShutdown_Landroid_app_Application_Handler ()
		{
			if (cb_onAgentShutdown_Landroid_app_Application_ == null)
				cb_onAgentShutdown_Landroid_app_Application_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAgentShutdown_Landroid_app_Application_);
			return cb_onAgentShutdown_Landroid_app_Application_;
		}

		/// <summary>
		/// Java reaches this when onAgentShutdown runs on an object with a managed peer.
		/// DoNotTransfer leaves both handles owned by the caller, and a zero native_application
		/// becomes a null application. The "!" assumes a managed peer exists for native__this.
		/// </summary>
		static void n_OnAgentShutdown_Landroid_app_Application_ (IntPtr jnienv, IntPtr native__this, IntPtr native_application)
		{
			global::Com.Prisatix.Android.Lifecycle.Appstart.ApplicationStartMonitor __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.ApplicationStartMonitor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.App.Application? application = global::Java.Lang.Object.GetObject<global::Android.App.Application> (native_application, JniHandleOwnership.DoNotTransfer);
			// Calling through the virtual method lets a managed override run; without an override,
			// the base version forwards back to Java.
			__this.OnAgentShutdown (application);
		}

		[global::Android.Runtime.Register ("onAgentShutdown", "(Landroid/app/Application;)V", "GetOnAgentShutdown_Landroid_app_Application_Handler")]
		public virtual unsafe void OnAgentShutdown (global::Android.App.Application? application)
		{
			// Name plus JNI signature forms the key _members uses to find and cache the Java
			// method ID.
			const string __id = "onAgentShutdown.(Landroid/app/Application;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null application is passed as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue ((application == null) ? IntPtr.Zero : ((global::Java.Lang.Object) application).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// KeepAlive keeps the wrapper reachable until the Java call returns, so its handle
				// cannot be finalized while the call is still using it.
				global::System.GC.KeepAlive (application);
			}
		}

		static Delegate? cb_onAgentStart_Landroid_app_Application_Lcom_prisatix_android_agent_TimeLineProvider_;
		/// <summary>
		/// Same lazy caching as the shutdown handler, using the two-argument marshal delegate type.
		/// </summary>
		static Delegate GetOnAgentStart_Landroid_app_Application_Lcom_prisatix_android_agent_TimeLineProvider_Handler ()
		{
			if (cb_onAgentStart_Landroid_app_Application_Lcom_prisatix_android_agent_TimeLineProvider_ == null)
				cb_onAgentStart_Landroid_app_Application_Lcom_prisatix_android_agent_TimeLineProvider_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnAgentStart_Landroid_app_Application_Lcom_prisatix_android_agent_TimeLineProvider_);
			return cb_onAgentStart_Landroid_app_Application_Lcom_prisatix_android_agent_TimeLineProvider_;
		}

		/// <summary>
		/// Converts both handles without taking ownership; either one may arrive as zero and become
		/// null.
		/// </summary>
		static void n_OnAgentStart_Landroid_app_Application_Lcom_prisatix_android_agent_TimeLineProvider_ (IntPtr jnienv, IntPtr native__this, IntPtr native_application, IntPtr native_timeLineProvider)
		{
			global::Com.Prisatix.Android.Lifecycle.Appstart.ApplicationStartMonitor __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.ApplicationStartMonitor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.App.Application? application = global::Java.Lang.Object.GetObject<global::Android.App.Application> (native_application, JniHandleOwnership.DoNotTransfer);
			global::Prisatix.Xamarin.Binding.Android.TimeLineProvider? timeLineProvider = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.TimeLineProvider> (native_timeLineProvider, JniHandleOwnership.DoNotTransfer);
			__this.OnAgentStart (application, timeLineProvider);
		}

		[global::Android.Runtime.Register ("onAgentStart", "(Landroid/app/Application;Lcom/prisatix/android/agent/TimeLineProvider;)V", "GetOnAgentStart_Landroid_app_Application_Lcom_prisatix_android_agent_TimeLineProvider_Handler")]
		public virtual unsafe void OnAgentStart (global::Android.App.Application? application, global::Prisatix.Xamarin.Binding.Android.TimeLineProvider? timeLineProvider)
		{
			const string __id = "onAgentStart.(Landroid/app/Application;Lcom/prisatix/android/agent/TimeLineProvider;)V";
			try {
				// Two slots in signature order: application first, timeLineProvider second.
				// Swapping them would pass the wrong object types to Java.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((application == null) ? IntPtr.Zero : ((global::Java.Lang.Object) application).Handle);
				__args [1] = new JniArgumentValue ((timeLineProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timeLineProvider).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Each argument whose handle went into __args is kept alive until the call
				// returns.
				global::System.GC.KeepAlive (application);
				global::System.GC.KeepAlive (timeLineProvider);
			}
		}

		static Delegate? cb_onApplicationStart_Lcom_prisatix_android_agent_TimeLineProvider_;
		/// <summary>
		/// Lazily cached like the others, but with the one-argument marshal delegate type because
		/// this callback takes only a TimeLineProvider.
		/// </summary>
		static Delegate GetOnApplicationStart_Lcom_prisatix_android_agent_TimeLineProvider_Handler ()
		{
			if (cb_onApplicationStart_Lcom_prisatix_android_agent_TimeLineProvider_ == null)
				cb_onApplicationStart_Lcom_prisatix_android_agent_TimeLineProvider_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnApplicationStart_Lcom_prisatix_android_agent_TimeLineProvider_);
			return cb_onApplicationStart_Lcom_prisatix_android_agent_TimeLineProvider_;
		}

		/// <summary>
		/// Unlike the other two callbacks, Java passes no Application here, only the
		/// TimeLineProvider handle.
		/// </summary>
		static void n_OnApplicationStart_Lcom_prisatix_android_agent_TimeLineProvider_ (IntPtr jnienv, IntPtr native__this, IntPtr native_timeLineProvider)
		{
			global::Com.Prisatix.Android.Lifecycle.Appstart.ApplicationStartMonitor __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.ApplicationStartMonitor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Prisatix.Xamarin.Binding.Android.TimeLineProvider? timeLineProvider = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.TimeLineProvider> (native_timeLineProvider, JniHandleOwnership.DoNotTransfer);
			__this.OnApplicationStart (timeLineProvider);
		}

		[global::Android.Runtime.Register ("onApplicationStart", "(Lcom/prisatix/android/agent/TimeLineProvider;)V", "GetOnApplicationStart_Lcom_prisatix_android_agent_TimeLineProvider_Handler")]
		public virtual unsafe void OnApplicationStart (global::Prisatix.Xamarin.Binding.Android.TimeLineProvider? timeLineProvider)
		{
			const string __id = "onApplicationStart.(Lcom/prisatix/android/agent/TimeLineProvider;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((timeLineProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timeLineProvider).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (timeLineProvider);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.lifecycle.appstart']/class[@name='ApplicationStartMonitor']/constructor[@name='ApplicationStartMonitor' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ApplicationStartMonitor () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java instance is already attached to this object, so
			// creating another one would leave two Java objects for one peer.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// Passing GetType() lets a managed subclass construct its own matching Java type
			// rather than the base one; the result is a local reference.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// The handle has to be set before FinishCreateInstance, because that call runs the
			// Java constructor on this object. TransferLocalRef gives the local reference over to
			// the object.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the no-argument Java constructor "()V" on the instance just allocated.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// One table per type, keyed by the JNI class name and the managed type. Every method call,
		/// the constructor and the threshold members depend on it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =
			new global::Android.Runtime.XAPeerMembers ("com/prisatix/android/lifecycle/appstart/ApplicationStartMonitor", typeof (ApplicationStartMonitor));
	}
}
