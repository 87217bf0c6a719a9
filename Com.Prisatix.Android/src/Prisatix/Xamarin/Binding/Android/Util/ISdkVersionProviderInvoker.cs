/*
 * Wraps a Java object that implements the SdkVersionProvider interface so managed code can call
 * its sdkVersion method through ISdkVersionProvider.SdkVersion. The constructor checks that the
 * handle's object implements the interface. It then holds that object's concrete class with a
 * global reference, which SdkVersion uses to look up the method ID and Dispose releases.
 * n_SdkVersion and its cached delegate run the other way, letting a call from Java reach a managed
 * ISdkVersionProvider.
 */
using System;
using Android.Runtime;

namespace Prisatix.Xamarin.Binding.Android.Util {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.prisatix.android.agent.util']/interface[@name='SdkVersionProvider']"
	[Register ("com/prisatix/android/agent/util/SdkVersionProvider", DoNotGenerateAcw=true)]
	internal class ISdkVersionProviderInvoker : global::Java.Lang.Object, global::Prisatix.Xamarin.Binding.Android.Util.ISdkVersionProvider {
		/// <summary>
		/// Peer table keyed by the Java interface name; java_class_ref and JniPeerMembers both read
		/// from it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/util/SdkVersionProvider", typeof (ISdkVersionProviderInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		// This acts as the class ref for activation of wrapper object.
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Returns the runtime class of this particular wrapped object, not the interface class
			// held by _members.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's concrete class, set in the constructor and
		/// reset to IntPtr.Zero by Dispose.
		/// </summary>
		IntPtr class_ref;

		public static ISdkVersionProvider? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ISdkVersionProvider> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Rejects a handle whose object does not implement the interface before the base
			// constructor takes ownership of it, so a wrong handle fails here with the actual Java
			// class name in the message.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.prisatix.android.agent.util.SdkVersionProvider"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deletes the global class reference only while it is non-zero, then zeroes it, so a
			// second Dispose does not delete it again.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ISdkVersionProviderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is promoted to a global one so it outlives the current
			// native frame; the local one is then freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_sdkVersion;
#pragma warning disable 0169
		static Delegate GetSdkVersionHandler ()
		{
			// The delegate is built on first use and cached, so every later registration gets the
			// same instance.
			if (cb_sdkVersion is null)
				cb_sdkVersion = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_SdkVersion);
			return cb_sdkVersion;
		}

		static int n_SdkVersion (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Util.ISdkVersionProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SdkVersion ();
		}
#pragma warning restore 0169

		IntPtr id_sdkVersion;
		public int SdkVersion ()
		{
			// The method ID is looked up once per instance against class_ref and then reused;
			// "()I" means no arguments and an int result.
			if (id_sdkVersion == IntPtr.Zero)
				id_sdkVersion = JNIEnv.GetMethodID (class_ref, "sdkVersion", "()I");
			return JNIEnv.CallIntMethod (this.Handle, id_sdkVersion);
		}

	}
}
