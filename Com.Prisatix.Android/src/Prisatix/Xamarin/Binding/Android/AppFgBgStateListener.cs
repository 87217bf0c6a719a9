/*
 * Exposes a Java application-state listener to managed code through JNI. OnForeground and
 * OnBackground forward to the Java implementation, while n_OnForeground and n_OnBackground let
 * Java call back into a managed subclass that overrides them. Every lookup goes through the shared
 * _members table, which is keyed by the Java class name. The parameterless constructor creates the
 * Java object and binds it to this wrapper.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.Xamarin.Binding.Android
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='AppFgBgStateListener']"
	[global::Android.Runtime.Register ("com/prisatix/android/agent/AppFgBgStateListener", DoNotGenerateAcw=true)]
	public class AppFgBgStateListener : global::Java.Lang.Object, global::Com.Prisatix.Android.Lifecycle.Appstate.IApplicationStateListener {
		/// <summary>
		/// Per-class JNI member cache. Every method and constructor id below is resolved against
		/// the Java class named here, so the name must match the Java type exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/AppFgBgStateListener", typeof (AppFgBgStateListener));

		internal static IntPtr class_ref {
			// Raw JNI class handle, for code in this assembly that needs the jclass directly.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the invoke helpers which type this wrapper binds. A
		/// managed subclass that overrides a method and calls base then reaches the Java code
		/// directly instead of looping back into its own override.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this wrapper takes over the given reference.
		/// </summary>
		protected AppFgBgStateListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='AppFgBgStateListener']/constructor[@name='AppFgBgStateListener' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AppFgBgStateListener () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java side already created the object and the runtime is
			// only attaching this managed peer, so no second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			try {
				// StartCreateInstance creates the Java object for the runtime type and SetHandle
				// binds its local reference to this wrapper. FinishCreateInstance then completes
				// construction with the same "()V" constructor, so the handle is in place before
				// that last step.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cached by GetOnBackgroundHandler, which the Register attribute below names. The
		/// runtime uses it to bind Java's onBackground to n_OnBackground for managed subclasses.
		/// </summary>
		static Delegate cb_onBackground;
#pragma warning disable 0169
		static Delegate GetOnBackgroundHandler ()
		{
			if (cb_onBackground == null)
				cb_onBackground = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnBackground);
			return cb_onBackground;
		}

		/// <summary>
		/// Runs when Java calls onBackground on a managed subclass. It finds the managed peer
		/// without taking over the caller's reference, then calls the virtual method so the
		/// override runs.
		/// </summary>
		static void n_OnBackground (IntPtr jnienv, IntPtr native__this)
		{
			global::Prisatix.Xamarin.Binding.Android.AppFgBgStateListener __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.AppFgBgStateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnBackground ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='AppFgBgStateListener']/method[@name='onBackground' and count(parameter)=0]"
		[Register ("onBackground", "()V", "GetOnBackgroundHandler")]
		public virtual unsafe void OnBackground ()
		{
			const string __id = "onBackground.()V";
			try {
				// Calls the Java method virtually for a plain wrapper. For a managed subclass the
				// Java implementation is called directly, so a base call from an override does not
				// recurse.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Same lazy delegate caching and callback path as for onBackground, here for onForeground.
		/// </summary>
		static Delegate cb_onForeground;
#pragma warning disable 0169
		static Delegate GetOnForegroundHandler ()
		{
			if (cb_onForeground == null)
				cb_onForeground = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnForeground);
			return cb_onForeground;
		}

		static void n_OnForeground (IntPtr jnienv, IntPtr native__this)
		{
			global::Prisatix.Xamarin.Binding.Android.AppFgBgStateListener __this = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.AppFgBgStateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnForeground ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='AppFgBgStateListener']/method[@name='onForeground' and count(parameter)=0]"
		[Register ("onForeground", "()V", "GetOnForegroundHandler")]
		public virtual unsafe void OnForeground ()
		{
			const string __id = "onForeground.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

	}
}
