/*
 * Wraps a Java object implementing the SegmentFactory interface so managed code can call it as
 * ISegmentFactory, and lets Java reach a managed implementation through the static n_CreateSegment
 * callback. Validate checks the handle's class before the base constructor runs, the constructor
 * keeps a global reference to the object's concrete class, and CreateSegment resolves its method
 * ID on that class once per wrapper. Dispose frees that class reference.
 */
using System;
using Android.Runtime;
using Com.Prisatix.Android.Agent;
using Prisatix.Xamarin.Binding.Android.Data;
using Java.Interop;
using Java.Lang;


namespace Com.Prisatix.Android.Lifecycle {

	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/SegmentFactory", DoNotGenerateAcw=true)]
	internal class ISegmentFactoryInvoker : global::Java.Lang.Object, global::Com.Prisatix.Android.Lifecycle.ISegmentFactory {

		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/prisatix/android/lifecycle/SegmentFactory", typeof (ISegmentFactoryInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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

		/// <summary>
		/// Global reference to the wrapped object's concrete Java class; created in the
		/// constructor, freed in Dispose, and used for the method lookup.
		/// </summary>
		IntPtr class_ref;

		public static global::Com.Prisatix.Android.Lifecycle.ISegmentFactory? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.ISegmentFactory> (handle, transfer);
		}

		/// <summary>
		/// Throws InvalidCastException naming the actual Java class when the handle's object does
		/// not implement the interface.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.prisatix.android.lifecycle.SegmentFactory'.");
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deleting only a non-zero reference and then clearing it means repeated disposal
			// frees nothing twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ISegmentFactoryInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference from GetObjectClass is promoted to a global one and then
			// freed, because it would not outlive the current JNI frame.
			IntPtr local_ref = JNIEnv.GetObjectClass (this.Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Java-to-managed path: object handles are read without taking ownership, the int arrives
		/// as a plain value, and the result returns as a new local reference for Java.
		/// </summary>
		static IntPtr n_CreateSegment_Ljava_lang_Object_Lcom_prisatix_android_agent_data_Session_I (IntPtr jnienv, IntPtr native__this, IntPtr native_segmentModel, IntPtr native_parentSession, int newSessionNumber)
		{
			global::Com.Prisatix.Android.Lifecycle.ISegmentFactory __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.ISegmentFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? segmentModel = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_segmentModel, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Prisatix.Xamarin.Binding.Android.Data.Session? parentSession = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Data.Session> (native_parentSession, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object __ret = __this.CreateSegment (segmentModel!, parentSession!, newSessionNumber);
			return JNIEnv.ToLocalJniHandle (__ret);
		}

#pragma warning disable 0169
		static Delegate GetCreateSegment_Ljava_lang_Object_Lcom_prisatix_android_agent_data_Session_IHandler ()
		{
			if (cb_createSegment_Ljava_lang_Object_Lcom_prisatix_android_agent_data_Session_I == null)
				cb_createSegment_Ljava_lang_Object_Lcom_prisatix_android_agent_data_Session_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLI_L) n_CreateSegment_Ljava_lang_Object_Lcom_prisatix_android_agent_data_Session_I);
			return cb_createSegment_Ljava_lang_Object_Lcom_prisatix_android_agent_data_Session_I;
		}
#pragma warning restore 0169

		static Delegate? cb_createSegment_Ljava_lang_Object_Lcom_prisatix_android_agent_data_Session_I;
		/// <summary>
		/// Resolved once against class_ref, then reused by this wrapper.
		/// </summary>
		IntPtr id_createSegment_Ljava_lang_Object_Lcom_prisatix_android_agent_data_Session_I;
		/// <summary>
		/// The Java method declares a CustomSegment result, but it arrives here typed as
		/// Java.Lang.Object, so callers convert it themselves.
		/// </summary>
		public unsafe global::Java.Lang.Object? CreateSegment (global::Java.Lang.Object? segmentModel, global::Prisatix.Xamarin.Binding.Android.Data.Session? parentSession, int newSessionNumber)
		{
			if (id_createSegment_Ljava_lang_Object_Lcom_prisatix_android_agent_data_Session_I == IntPtr.Zero)
				id_createSegment_Ljava_lang_Object_Lcom_prisatix_android_agent_data_Session_I = JNIEnv.GetMethodID (class_ref, "createSegment", "(Ljava/lang/Object;Lcom/prisatix/android/agent/data/Session;I)Lcom/prisatix/android/agent/CustomSegment;");
			// Makes a new local reference to the model, deleted after the call; parentSession is
			// passed by its existing handle instead.
			IntPtr native_segmentModel = JNIEnv.ToLocalJniHandle (segmentModel);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_segmentModel);
			__args [1] = new JValue (parentSession);
			// Sent as a Java int; there is no reference to manage for it.
			__args [2] = new JValue (newSessionNumber);
			// TransferLocalRef gives the returned local reference to the peer, so it needs no
			// separate delete.
			global::Java.Lang.Object? __ret = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_createSegment_Ljava_lang_Object_Lcom_prisatix_android_agent_data_Session_I, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_segmentModel);
			return __ret;
		}

	}
}
