/*
 * Wraps a Java class whose startMonitoring and stopMonitoring methods take an Android Application,
 * so C# code can create and call it through JNI. Each public method packs its argument into a JNI
 * argument array and invokes the Java method on the Java object held in Handle. The static n_
 * callbacks carry calls made on the Java side back into the managed virtual methods, so a C#
 * subclass can override them. Every lookup of the Java class and method IDs goes through the one
 * static _members table, which all instances share.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Lifecycle.Appstate
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.lifecycle.appstate']/class[@name='ApplicationStateMonitor']"
	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/appstate/ApplicationStateMonitor", DoNotGenerateAcw=true)]
	public class ApplicationStateMonitor : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI reference to the Java class, read from the shared _members table; internal so
		/// other code in this assembly can reach it.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable  (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable  (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable  (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; transfer says whether
		/// this wrapper takes over the given JNI reference or leaves it with the caller.
		/// </summary>
		protected ApplicationStateMonitor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ApplicationStateMonitor () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A managed subclass activated from the Java side already has a Handle, and creating a
			// second Java object here would replace it.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() lets a subclass create its own Java counterpart rather than the
			// base class; the Java constructor itself runs only in FinishCreateInstance, after
			// SetHandle has bound the new reference to this wrapper.
			var __rm = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate? cb_startMonitoring_Landroid_app_Application_;
		static Delegate GetStartMonitoring_Landroid_app_Application_Handler ()
		{
			// Builds the delegate for n_StartMonitoring_Landroid_app_Application_ on first use and
			// caches it; this method is named as the connector in the Register attribute on
			// StartMonitoring.
			if (cb_startMonitoring_Landroid_app_Application_ is null)
				cb_startMonitoring_Landroid_app_Application_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_StartMonitoring_Landroid_app_Application_);
			return cb_startMonitoring_Landroid_app_Application_;
		}

		static void n_StartMonitoring_Landroid_app_Application_ (IntPtr jnienv, IntPtr native__this, IntPtr native_application)
		{
			// DoNotTransfer because both references belong to the calling Java frame and must not
			// be released by the wrappers; the virtual call then reaches any managed override.
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Lifecycle.Appstate.ApplicationStateMonitor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var application = global::Java.Lang.Object.GetObject<global::Android.App.Application> (native_application, JniHandleOwnership.DoNotTransfer)!;
			__this.StartMonitoring (application);
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::Android.Runtime.Register ("startMonitoring", "(Landroid/app/Application;)V", "GetStartMonitoring_Landroid_app_Application_Handler")]
		public virtual unsafe void StartMonitoring (global::Android.App.Application? application)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null application becomes IntPtr.Zero, which the Java method receives as null.
				__args [0] = new JniArgumentValue (application is null ? IntPtr.Zero : ((global::Java.Lang.Object) application).Handle);
				// The "name.signature" key is used to look up and cache the method ID; from a
				// subclass the call goes nonvirtually to the Java method, so base.StartMonitoring
				// inside an override reaches Java instead of re-entering the override.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("startMonitoring.(Landroid/app/Application;)V", this, __args);
			} finally {
				// Keeps application reachable until the Java call returns, so its handle cannot be
				// released while Java is still using it.
				global::System.GC.KeepAlive (application);
			}
		}

		static Delegate? cb_stopMonitoring_Landroid_app_Application_;
		static Delegate GetStopMonitoring_Landroid_app_Application_Handler ()
		{
			// Same lazy, cached creation as for startMonitoring, for the stopMonitoring connector.
			if (cb_stopMonitoring_Landroid_app_Application_ is null)
				cb_stopMonitoring_Landroid_app_Application_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_StopMonitoring_Landroid_app_Application_);
			return cb_stopMonitoring_Landroid_app_Application_;
		}

		static void n_StopMonitoring_Landroid_app_Application_ (IntPtr jnienv, IntPtr native__this, IntPtr native_application)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Lifecycle.Appstate.ApplicationStateMonitor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var application = global::Java.Lang.Object.GetObject<global::Android.App.Application> (native_application, JniHandleOwnership.DoNotTransfer)!;
			__this.StopMonitoring (application);
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "Types preserved by [Register] attribute.")]
		[global::Android.Runtime.Register ("stopMonitoring", "(Landroid/app/Application;)V", "GetStopMonitoring_Landroid_app_Application_Handler")]
		public virtual unsafe void StopMonitoring (global::Android.App.Application? application)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null is passed to Java as a zero handle, as in StartMonitoring.
				__args [0] = new JniArgumentValue (application is null ? IntPtr.Zero : ((global::Java.Lang.Object) application).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("stopMonitoring.(Landroid/app/Application;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (application);
			}
		}

		/// <summary>
		/// Built once per type from the JNI class name and the managed type; every instance,
		/// constructor and callback in this class goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/lifecycle/appstate/ApplicationStateMonitor", typeof (ApplicationStateMonitor));
	}
}
