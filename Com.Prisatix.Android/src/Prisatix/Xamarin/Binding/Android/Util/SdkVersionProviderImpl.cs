/*
 * Binds the Java class SdkVersionProviderImpl so managed code can create it and call its
 * sdkVersion method. Calls go through the shared _members table, which resolves the Java class and
 * method by name and JNI signature. Because SdkVersion is virtual and registered with
 * GetSdkVersionHandler, a call arriving from Java through n_SdkVersion reaches the managed
 * SdkVersion, including an override in a managed subclass.
 */
using System;
using Android.Runtime;

namespace Prisatix.Xamarin.Binding.Android.Util {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='SdkVersionProviderImpl']"
	[global::Android.Runtime.Register ("com/prisatix/android/agent/util/SdkVersionProviderImpl", DoNotGenerateAcw=true)]
	public class SdkVersionProviderImpl : global::Java.Lang.Object, global::Prisatix.Xamarin.Binding.Android.Util.ISdkVersionProvider {
		/// <summary>
		/// One peer table for the Java class, shared by every instance and used by all members
		/// below.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/util/SdkVersionProviderImpl", typeof (SdkVersionProviderImpl));

		/// <summary>
		/// Handle of the Java class taken from the peer table; it is internal, so other types in
		/// this assembly can read it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Unlike the interface invoker, this returns the class from the peer table rather than
			// the wrapped instance's runtime class.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer states whether this wrapper takes over the given
		/// reference.
		/// </summary>
		protected SdkVersionProviderImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='SdkVersionProviderImpl']/constructor[@name='SdkVersionProviderImpl' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe SdkVersionProviderImpl () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When a handle is already set, the Java object already exists and no second one is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";

			// Creation uses GetType(), so a managed subclass gets a peer for its own type; the
			// local reference is handed to this wrapper before FinishCreateInstance completes the
			// "()V" constructor call.
			var __rm = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		static Delegate? cb_sdkVersion;
#pragma warning disable 0169
		static Delegate GetSdkVersionHandler ()
		{
			if (cb_sdkVersion is null)
				cb_sdkVersion = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_SdkVersion);
			return cb_sdkVersion;
		}

		static int n_SdkVersion (IntPtr jnienv, IntPtr native__this)
		{
			// Gets the managed wrapper for the Java receiver without taking over its reference,
			// then calls SdkVersion, which is virtual, so a subclass override runs.
			var __this = global::Java.Lang.Object.GetObject<Prisatix.Xamarin.Binding.Android.Util.SdkVersionProviderImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SdkVersion ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.util']/class[@name='SdkVersionProviderImpl']/method[@name='sdkVersion' and count(parameter)=0]"
		[global::Android.Runtime.Register ("sdkVersion", "()I", "GetSdkVersionHandler")]
		public virtual unsafe int SdkVersion ()
		{
			const string __id = "sdkVersion.()I";
			try {
				// Invoked as a virtual Java call; the id joins the method name with its JNI
				// signature, no arguments and an int result.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

	}
}
