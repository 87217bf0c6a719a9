/*
 * Carries the two service result callbacks between Java and managed code: a failure with a string
 * and an int, and a success with three strings and an int. IQueueServiceListenerInvoker wraps a
 * Java implementation for managed callers and routes Java calls into managed implementations
 * through its cached static delegates. IQueueServiceListenerImplementor is a Java-visible object
 * that raises OnFailureHandler or OnSuccessHandler with a stored sender. FailureEventArgs and
 * SuccessEventArgs hold the arguments unchanged, in the order received.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Syrilor.Androidsdk {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.syrilor.androidsdk']/interface[@name='QueueServiceListener']"
	[global::Android.Runtime.Register ("com/syrilor/androidsdk/QueueServiceListener", DoNotGenerateAcw=true)]
	public partial interface IQueueServiceListener : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/interface[@name='QueueServiceListener']/method[@name='onFailure' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("onFailure", "(Ljava/lang/String;I)V", "GetOnFailure_Ljava_lang_String_IHandler:Com.Syrilor.Androidsdk.IQueueServiceListenerInvoker, SyriLor")]
		void OnFailure (string p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/interface[@name='QueueServiceListener']/method[@name='onSuccess' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("onSuccess", "(Ljava/lang/String;Ljava/lang/String;ILjava/lang/String;)V", "GetOnSuccess_Ljava_lang_String_Ljava_lang_String_ILjava_lang_String_Handler:Com.Syrilor.Androidsdk.IQueueServiceListenerInvoker, SyriLor")]
		void OnSuccess (string p0, string p1, int p2, string p3);
	}

	/// <summary>
	/// Wraps any Java object that implements the interface. Method IDs and the class reference are
	/// kept per instance, and the native-callback delegates once per type.
	/// </summary>
	[global::Android.Runtime.Register ("com/syrilor/androidsdk/QueueServiceListener", DoNotGenerateAcw=true)]
	internal class IQueueServiceListenerInvoker : global::Java.Lang.Object, IQueueServiceListener {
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
			// Returns the wrapped object's own class; the value is zero once Dispose has run.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		public static IQueueServiceListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Com.Syrilor.Androidsdk.IQueueServiceListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Checks the handle against the interface class from java_class_ref before the base
			// constructor runs, so a wrong object fails with an InvalidCastException and no peer
			// is made.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.syrilor.androidsdk.QueueServiceListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Releases the class reference taken in the constructor; resetting it to zero keeps a
			// repeated Dispose from deleting it again.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IQueueServiceListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class comes back as a short-lived local reference, so it is kept as a global
			// reference for the method ID lookups and the local one is dropped.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_onFailure_Ljava_lang_String_I;
		IntPtr id_onFailure_Ljava_lang_String_I;
#pragma warning disable 0169
		/// <summary>
		/// Returned to the runtime as the delegate for the Java onFailure native method. It is
		/// built on the first request, cached in a static field for every later one, and kept alive
		/// there.
		/// </summary>
		static Delegate GetOnFailure_Ljava_lang_String_IHandler ()
		{
			if (cb_onFailure_Ljava_lang_String_I == null)
				cb_onFailure_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_OnFailure_Ljava_lang_String_I);
			return cb_onFailure_Ljava_lang_String_I;
		}

		/// <summary>
		/// Entry point from Java. The int arrives as a plain value, while the string arrives as a
		/// reference that is copied into a managed string; DoNotTransfer leaves that reference to
		/// the Java caller.
		/// </summary>
		static void n_OnFailure_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Syrilor.Androidsdk.IQueueServiceListener __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.IQueueServiceListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnFailure (p0, p1);
		}
#pragma warning restore 0169

		public unsafe void OnFailure (string p0, int p1)
		{
			// Resolved once per invoker against class_ref; zero means the lookup has not happened
			// yet.
			if (id_onFailure_Ljava_lang_String_I == IntPtr.Zero)
				id_onFailure_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "onFailure", "(Ljava/lang/String;I)V");
			// The string is the only argument that needs a Java local reference. The int goes
			// straight into its JValue slot, and native_p0 is deleted after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (Handle, id_onFailure_Ljava_lang_String_I, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_onSuccess_Ljava_lang_String_Ljava_lang_String_ILjava_lang_String_;
		IntPtr id_onSuccess_Ljava_lang_String_Ljava_lang_String_ILjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnSuccess_Ljava_lang_String_Ljava_lang_String_ILjava_lang_String_Handler ()
		{
			if (cb_onSuccess_Ljava_lang_String_Ljava_lang_String_ILjava_lang_String_ == null)
				cb_onSuccess_Ljava_lang_String_Ljava_lang_String_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLIL_V) n_OnSuccess_Ljava_lang_String_Ljava_lang_String_ILjava_lang_String_);
			return cb_onSuccess_Ljava_lang_String_Ljava_lang_String_ILjava_lang_String_;
		}

		/// <summary>
		/// Each of the three reference arguments is turned into a managed string, p2 passes through
		/// as it is, and all four reach OnSuccess in the Java parameter order.
		/// </summary>
		static void n_OnSuccess_Ljava_lang_String_Ljava_lang_String_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2, IntPtr native_p3)
		{
			global::Com.Syrilor.Androidsdk.IQueueServiceListener __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.IQueueServiceListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			__this.OnSuccess (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		public unsafe void OnSuccess (string p0, string p1, int p2, string p3)
		{
			if (id_onSuccess_Ljava_lang_String_Ljava_lang_String_ILjava_lang_String_ == IntPtr.Zero)
				id_onSuccess_Ljava_lang_String_Ljava_lang_String_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onSuccess", "(Ljava/lang/String;Ljava/lang/String;ILjava/lang/String;)V");
			// Each of the three strings gets its own local reference. The JValue slots follow the
			// Java signature, so slot 2 holds the int and slot 3 the last string, and all three
			// references are deleted once the call returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (native_p3);
			JNIEnv.CallVoidMethod (Handle, id_onSuccess_Ljava_lang_String_Ljava_lang_String_ILjava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p3);
		}

		/// <summary>
		/// Maps the interface's Java class name to this invoker type; java_class_ref,
		/// JniPeerMembers and ThresholdType all read from it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/syrilor/androidsdk/QueueServiceListener", typeof (IQueueServiceListenerInvoker));
	}

	/// <summary>
	/// Provides type safe access to event data in event handlers.
	/// </summary>
	public class FailureEventArgs : global::System.EventArgs {
		string p0;

		int p1;

		/// <summary>
		/// Stores the OnFailure arguments unchanged for handlers to read through P0 and P1.
		/// </summary>
		public FailureEventArgs (string p0, int p1) {
			this.p0 = p0;
			this.p1 = p1;
		}

		/// <summary>
		/// Gets parameter 0; appropriate for use in event handlers.
		/// </summary>
		public string P0 {
			get { return p0; }
		}

		/// <summary>
		/// Gets parameter 1; appropriate for use in event handlers.
		/// </summary>
		public int P1 {
			get { return p1; }
		}
	}

	/// <summary>
	/// Provides type safe access to event data in event handlers.
	/// </summary>
	public class SuccessEventArgs : global::System.EventArgs {
		string p0;

		string p1;

		int p2;

		string p3;

		/// <summary>
		/// Stores the four OnSuccess arguments in order; P2 is the int and the others are strings.
		/// </summary>
		public SuccessEventArgs (string p0, string p1, int p2, string p3) {
			this.p0 = p0;
			this.p1 = p1;
			this.p2 = p2;
			this.p3 = p3;
		}

		/// <summary>
		/// Gets parameter 0; appropriate for use in event handlers.
		/// </summary>
		public string P0 {
			get { return p0; }
		}

		/// <summary>
		/// Gets parameter 1; appropriate for use in event handlers.
		/// </summary>
		public string P1 {
			get { return p1; }
		}

		/// <summary>
		/// Gets parameter 2; appropriate for use in event handlers.
		/// </summary>
		public int P2 {
			get { return p2; }
		}

		/// <summary>
		/// Gets parameter 3; appropriate for use in event handlers.
		/// </summary>
		public string P3 {
			get { return p3; }
		}
	}

	/// <summary>
	/// Has its own Java class name, so it can be handed to Java as a QueueServiceListener whose
	/// callbacks reach the handler fields below.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/syrilor/androidsdk/QueueServiceListenerImplementor")]
	sealed class IQueueServiceListenerImplementor : global::Java.Lang.Object, IQueueServiceListener {
		object sender;

		/// <summary>
		/// Allocates the Java object first and lets the base take over its local reference, then
		/// runs the Java constructor with FinishCreateInstance before sender is set.
		/// </summary>
		public IQueueServiceListenerImplementor (object sender) : base (global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/syrilor/androidsdk/QueueServiceListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		/// <summary>
		/// A plain public delegate field; when it is null, failures are dropped without any call.
		/// </summary>
		public global::System.EventHandler<FailureEventArgs> OnFailureHandler;

		public void OnFailure (string p0, int p1)
		{
			// Reading the field once into a local keeps the null check and the call on the same
			// delegate, even if another thread changes the field in between.
			global::System.EventHandler<FailureEventArgs> handler = this.OnFailureHandler;
			if (handler != null)
				handler (this.sender, new FailureEventArgs (p0, p1));
		}

		public global::System.EventHandler<SuccessEventArgs> OnSuccessHandler;

		public void OnSuccess (string p0, string p1, int p2, string p3)
		{
			global::System.EventHandler<SuccessEventArgs> handler = this.OnSuccessHandler;
			if (handler != null)
				handler (this.sender, new SuccessEventArgs (p0, p1, p2, p3));
		}
		/// <summary>
		/// True only when both handler fields are null; setting either one makes it false.
		/// </summary>
		internal static bool __IsEmpty (IQueueServiceListenerImplementor value)
		{
			return value.OnFailureHandler == null && value.OnSuccessHandler == null;
		}
	}

}
#pragma warning restore 1591
