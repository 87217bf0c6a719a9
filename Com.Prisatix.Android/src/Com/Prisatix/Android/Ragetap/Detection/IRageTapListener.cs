/*
 * Exposes a Java listener interface to managed code and wraps any Java object that implements it.
 * The interface has one callback, onRageTap, which receives a session, a rage-tap record and a
 * flag. Calls cross in both directions. A managed call to the invoker's OnRageTap looks up the
 * Java method ID once per invoker and calls it through JNI. A Java call to a managed
 * implementation arrives at the static n_OnRageTap, which the runtime reaches through the handler
 * getter named in the interface's Register attribute. Each invoker holds a global reference to its
 * object's runtime class from construction until Dispose.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Ragetap.Detection {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/interface[@name='RageTapListener']"
	[Register ("com/prisatix/android/ragetap/detection/RageTapListener", "", "Com.Prisatix.Android.Ragetap.Detection.IRageTapListenerInvoker")]
	public interface IRageTapListener : IJavaObject, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/interface[@name='RageTapListener']/method[@name='onRageTap' and count(parameter)=3 and parameter[1][@type='com.prisatix.android.agent.data.Session'] and parameter[2][@type='com.prisatix.android.ragetap.detection.RageTap'] and parameter[3][@type='boolean']]"
		[Register ("onRageTap", "(Lcom/prisatix/android/agent/data/Session;Lcom/prisatix/android/ragetap/detection/RageTap;Z)V", "GetOnRageTap_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_ragetap_detection_RageTap_ZHandler:Com.Prisatix.Android.Ragetap.Detection.IRageTapListenerInvoker, Prisatix.Xamarin.Binding.Android")]
		unsafe void OnRageTap (global::Prisatix.Xamarin.Binding.Android.Data.Session? p0, global::Com.Prisatix.Android.Ragetap.Detection.RageTap? p1, bool p2);

	}

	/// <summary>
	/// Wraps a Java object that already implements the listener. DoNotGenerateAcw means no
	/// Java-side class is produced for this type, because the Java object it wraps already exists.
	/// </summary>
	[global::Android.Runtime.Register ("com/prisatix/android/ragetap/detection/RageTapListener", DoNotGenerateAcw=true)]
	internal class IRageTapListenerInvoker : global::Java.Lang.Object, global::Com.Prisatix.Android.Ragetap.Detection.IRageTapListener {
		/// <summary>
		/// Global reference to the wrapped object's own runtime class, not the interface. It is set
		/// in the constructor, used for method ID lookups, and deleted in Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Handle of the interface's class, held by _members. Validate checks incoming handles
		/// against it.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Returns the wrapped object's own class rather than the interface's class, so this is
			// the class that class_ref refers to.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns the managed peer for the handle, reusing an existing one or creating one. The
		/// transfer value decides whether the peer takes ownership of the reference.
		/// </summary>
		public static global::Com.Prisatix.Android.Ragetap.Detection.IRageTapListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.IRageTapListener> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor stores the handle. A handle whose class does not
		/// implement the listener therefore fails here with an InvalidCastException that names both
		/// types, instead of yielding a wrapper.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.prisatix.android.ragetap.detection.RageTapListener"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference and zeroes it, so a second Dispose call skips the
		/// delete. Base disposal runs after that.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// GetObjectClass returns a local reference that is valid only in the current JNI frame.
		/// The constructor therefore copies it into a global reference kept in class_ref and
		/// deletes the local reference at once.
		/// </summary>
		public IRageTapListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate built on the first request and cached, so every later request returns the same
		/// instance.
		/// </summary>
		static Delegate? cb_onRageTap_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_ragetap_detection_RageTap_Z;
#pragma warning disable 0169
		/// <summary>
		/// The runtime calls this getter, named in the interface's Register attribute, to get the
		/// native entry point for onRageTap. It wraps n_OnRageTap with
		/// JNINativeWrapper.CreateDelegate.
		/// </summary>
		static Delegate GetOnRageTap_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_ragetap_detection_RageTap_ZHandler ()
		{
			if (cb_onRageTap_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_ragetap_detection_RageTap_Z is null)
				cb_onRageTap_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_ragetap_detection_RageTap_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZ_V) n_OnRageTap_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_ragetap_detection_RageTap_Z);
			return cb_onRageTap_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_ragetap_detection_RageTap_Z;
		}

		/// <summary>
		/// Entry point for calls from Java. It resolves managed peers for the receiver and both
		/// object arguments with DoNotTransfer, because those references belong to the Java
		/// caller's frame. It then dispatches to the managed OnRageTap. A null Java argument
		/// arrives as a null p0 or p1, and the boolean passes through unchanged.
		/// </summary>
		static void n_OnRageTap_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_ragetap_detection_RageTap_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
		{
			global::Com.Prisatix.Android.Ragetap.Detection.IRageTapListener __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.IRageTapListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Prisatix.Xamarin.Binding.Android.Data.Session? p0 = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Data.Session> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Prisatix.Android.Ragetap.Detection.RageTap? p1 = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.RageTap> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnRageTap (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cached per invoker. It is looked up on the first call, because it depends on
		/// class_ref.
		/// </summary>
		IntPtr id_onRageTap_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_ragetap_detection_RageTap_Z;
		public unsafe void OnRageTap (global::Prisatix.Xamarin.Binding.Android.Data.Session? p0, global::Com.Prisatix.Android.Ragetap.Detection.RageTap? p1, bool p2)
		{
			// The name and JNI signature must match the Java declaration exactly, or the lookup
			// fails.
			if (id_onRageTap_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_ragetap_detection_RageTap_Z == IntPtr.Zero)
				id_onRageTap_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_ragetap_detection_RageTap_Z = JNIEnv.GetMethodID (class_ref, "onRageTap", "(Lcom/prisatix/android/agent/data/Session;Lcom/prisatix/android/ragetap/detection/RageTap;Z)V");
			// Arguments are stack-allocated in Java parameter order. A null managed object is
			// passed as a null Java reference (IntPtr.Zero).
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JValue (p2);
			// Invokes the method virtually on the wrapped Java object, so the object's own
			// implementation runs.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onRageTap_Lcom_prisatix_android_agent_data_Session_Lcom_prisatix_android_ragetap_detection_RageTap_Z, __args);
		}

		/// <summary>
		/// Ties the Java type name to this managed type. The class handle and JniPeerMembers both
		/// read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/ragetap/detection/RageTapListener", typeof (IRageTapListenerInvoker));
	}
}
