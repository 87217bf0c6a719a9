/*
 * Lets managed and Java code exchange the five queue callbacks in both directions. IQueueListener
 * declares them. IQueueListenerInvoker wraps a Java object that implements the Java interface, so
 * managed calls reach it through JNI, and its static connector and n_ methods route calls from
 * Java into a managed implementation. IQueueListenerImplementor is a Java-visible object that
 * turns each callback into an EventHandler call with a stored sender, carrying the arguments in
 * ErrorEventArgs or QueuePassedEventArgs. Its __IsEmpty method reports when no handlers are left.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Syrilor.Androidsdk {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.syrilor.androidsdk']/interface[@name='QueueListener']"
	[global::Android.Runtime.Register ("com/syrilor/androidsdk/QueueListener", DoNotGenerateAcw=true)]
	public partial interface IQueueListener : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/interface[@name='QueueListener']/method[@name='onError' and count(parameter)=2 and parameter[1][@type='com.syrilor.androidsdk.Error'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("onError", "(Lcom/syrilor/androidsdk/Error;Ljava/lang/String;)V", "GetOnError_Lcom_syrilor_androidsdk_Error_Ljava_lang_String_Handler:Com.Syrilor.Androidsdk.IQueueListenerInvoker, SyriLor")]
		void OnError (global::Com.Syrilor.Androidsdk.Error p0, string p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/interface[@name='QueueListener']/method[@name='onQueueDisabled' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onQueueDisabled", "()V", "GetOnQueueDisabledHandler:Com.Syrilor.Androidsdk.IQueueListenerInvoker, SyriLor")]
		void OnQueueDisabled ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/interface[@name='QueueListener']/method[@name='onSyriLorUnavailable' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onSyriLorUnavailable", "()V", "GetOnSyriLorUnavailableHandler:Com.Syrilor.Androidsdk.IQueueListenerInvoker, SyriLor")]
		void OnSyriLorUnavailable ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/interface[@name='QueueListener']/method[@name='onQueuePassed' and count(parameter)=1 and parameter[1][@type='com.syrilor.androidsdk.QueuePassedInfo']]"
		[global::Android.Runtime.Register ("onQueuePassed", "(Lcom/syrilor/androidsdk/QueuePassedInfo;)V", "GetOnQueuePassed_Lcom_syrilor_androidsdk_QueuePassedInfo_Handler:Com.Syrilor.Androidsdk.IQueueListenerInvoker, SyriLor")]
		void OnQueuePassed (global::Com.Syrilor.Androidsdk.QueuePassedInfo p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/interface[@name='QueueListener']/method[@name='onQueueViewWillOpen' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onQueueViewWillOpen", "()V", "GetOnQueueViewWillOpenHandler:Com.Syrilor.Androidsdk.IQueueListenerInvoker, SyriLor")]
		void OnQueueViewWillOpen ();
	}

	/// <summary>
	/// Wraps a Java object known only through the interface. class_ref and the id_ fields are kept
	/// per instance because the concrete Java class can differ from one wrapped object to the next,
	/// while the cb_ delegates are static and shared.
	/// </summary>
	[global::Android.Runtime.Register ("com/syrilor/androidsdk/QueueListener", DoNotGenerateAcw=true)]
	internal class IQueueListenerInvoker : global::Java.Lang.Object, IQueueListener {
		/// <summary>
		/// The interface's own class, used by Validate for the instance check; it is distinct from
		/// the per-object class_ref below.
		/// </summary>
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
			// Returns the wrapped object's runtime class rather than the interface class, so the
			// value is zero after Dispose.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's class, created in the constructor and freed in
		/// Dispose; every GetMethodID lookup in this class resolves against it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Turns a raw handle into an IQueueListener; transfer says whether ownership of the handle
		/// passes along with it.
		/// </summary>
		public static IQueueListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Com.Syrilor.Androidsdk.IQueueListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs before the base constructor, so an object that does not implement the Java
			// interface is rejected with an InvalidCastException naming both classes before any
			// peer exists.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.syrilor.androidsdk.QueueListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing the field after the delete means a second Dispose skips DeleteGlobalRef
			// instead of freeing the same reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IQueueListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference, which stays valid only within the current
			// native call. It is promoted to a global reference for the invoker's lifetime, and
			// the local one is deleted at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// The delegate is static, so one instance serves every implementation and stays referenced
		/// for as long as native code may call it.
		/// </summary>
		static Delegate cb_onError_Lcom_syrilor_androidsdk_Error_Ljava_lang_String_;
		IntPtr id_onError_Lcom_syrilor_androidsdk_Error_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on IQueueListener.OnError. The runtime calls it to get
		/// the delegate it binds to the Java native method; the delegate is built on the first
		/// request and the cached one is returned after that.
		/// </summary>
		static Delegate GetOnError_Lcom_syrilor_androidsdk_Error_Ljava_lang_String_Handler ()
		{
			if (cb_onError_Lcom_syrilor_androidsdk_Error_Ljava_lang_String_ == null)
				cb_onError_Lcom_syrilor_androidsdk_Error_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnError_Lcom_syrilor_androidsdk_Error_Ljava_lang_String_);
			return cb_onError_Lcom_syrilor_androidsdk_Error_Ljava_lang_String_;
		}

		static void n_OnError_Lcom_syrilor_androidsdk_Error_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// Called from Java. It finds the managed object behind native__this and converts both
			// arguments, all with DoNotTransfer, because the references belong to the calling Java
			// frame and must not be deleted here.
			global::Com.Syrilor.Androidsdk.IQueueListener __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.IQueueListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Syrilor.Androidsdk.Error p0 = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.Error> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnError (p0, p1);
		}
#pragma warning restore 0169

		public unsafe void OnError (global::Com.Syrilor.Androidsdk.Error p0, string p1)
		{
			// The method ID is looked up once per invoker and then reused; IntPtr.Zero marks it as
			// not yet resolved.
			if (id_onError_Lcom_syrilor_androidsdk_Error_Ljava_lang_String_ == IntPtr.Zero)
				id_onError_Lcom_syrilor_androidsdk_Error_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onError", "(Lcom/syrilor/androidsdk/Error;Ljava/lang/String;)V");
			// Only the string needs a new Java local reference, because p0 is already a Java
			// object. native_p1 is deleted after the call so that repeated callbacks do not pile
			// up local references.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			JNIEnv.CallVoidMethod (Handle, id_onError_Lcom_syrilor_androidsdk_Error_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		static Delegate cb_onQueueDisabled;
		IntPtr id_onQueueDisabled;
#pragma warning disable 0169
		static Delegate GetOnQueueDisabledHandler ()
		{
			if (cb_onQueueDisabled == null)
				cb_onQueueDisabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnQueueDisabled);
			return cb_onQueueDisabled;
		}

		/// <summary>
		/// Follows the same routing as n_OnError, with no arguments to convert.
		/// </summary>
		static void n_OnQueueDisabled (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Syrilor.Androidsdk.IQueueListener __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.IQueueListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnQueueDisabled ();
		}
#pragma warning restore 0169

		public void OnQueueDisabled ()
		{
			if (id_onQueueDisabled == IntPtr.Zero)
				id_onQueueDisabled = JNIEnv.GetMethodID (class_ref, "onQueueDisabled", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onQueueDisabled);
		}

		static Delegate cb_onSyriLorUnavailable;
		IntPtr id_onSyriLorUnavailable;
#pragma warning disable 0169
		static Delegate GetOnSyriLorUnavailableHandler ()
		{
			if (cb_onSyriLorUnavailable == null)
				cb_onSyriLorUnavailable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnSyriLorUnavailable);
			return cb_onSyriLorUnavailable;
		}

		static void n_OnSyriLorUnavailable (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Syrilor.Androidsdk.IQueueListener __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.IQueueListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnSyriLorUnavailable ();
		}
#pragma warning restore 0169

		public void OnSyriLorUnavailable ()
		{
			if (id_onSyriLorUnavailable == IntPtr.Zero)
				id_onSyriLorUnavailable = JNIEnv.GetMethodID (class_ref, "onSyriLorUnavailable", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onSyriLorUnavailable);
		}

		static Delegate cb_onQueuePassed_Lcom_syrilor_androidsdk_QueuePassedInfo_;
		IntPtr id_onQueuePassed_Lcom_syrilor_androidsdk_QueuePassedInfo_;
#pragma warning disable 0169
		static Delegate GetOnQueuePassed_Lcom_syrilor_androidsdk_QueuePassedInfo_Handler ()
		{
			if (cb_onQueuePassed_Lcom_syrilor_androidsdk_QueuePassedInfo_ == null)
				cb_onQueuePassed_Lcom_syrilor_androidsdk_QueuePassedInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnQueuePassed_Lcom_syrilor_androidsdk_QueuePassedInfo_);
			return cb_onQueuePassed_Lcom_syrilor_androidsdk_QueuePassedInfo_;
		}

		static void n_OnQueuePassed_Lcom_syrilor_androidsdk_QueuePassedInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Syrilor.Androidsdk.IQueueListener __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.IQueueListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Syrilor.Androidsdk.QueuePassedInfo p0 = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.QueuePassedInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnQueuePassed (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// No local reference is created here, because the QueuePassedInfo argument is passed
		/// through its existing Java handle; nothing needs deleting after the call.
		/// </summary>
		public unsafe void OnQueuePassed (global::Com.Syrilor.Androidsdk.QueuePassedInfo p0)
		{
			if (id_onQueuePassed_Lcom_syrilor_androidsdk_QueuePassedInfo_ == IntPtr.Zero)
				id_onQueuePassed_Lcom_syrilor_androidsdk_QueuePassedInfo_ = JNIEnv.GetMethodID (class_ref, "onQueuePassed", "(Lcom/syrilor/androidsdk/QueuePassedInfo;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_onQueuePassed_Lcom_syrilor_androidsdk_QueuePassedInfo_, __args);
		}

		static Delegate cb_onQueueViewWillOpen;
		IntPtr id_onQueueViewWillOpen;
#pragma warning disable 0169
		static Delegate GetOnQueueViewWillOpenHandler ()
		{
			if (cb_onQueueViewWillOpen == null)
				cb_onQueueViewWillOpen = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnQueueViewWillOpen);
			return cb_onQueueViewWillOpen;
		}

		static void n_OnQueueViewWillOpen (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Syrilor.Androidsdk.IQueueListener __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.IQueueListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnQueueViewWillOpen ();
		}
#pragma warning restore 0169

		public void OnQueueViewWillOpen ()
		{
			if (id_onQueueViewWillOpen == IntPtr.Zero)
				id_onQueueViewWillOpen = JNIEnv.GetMethodID (class_ref, "onQueueViewWillOpen", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onQueueViewWillOpen);
		}

		/// <summary>
		/// Peer member table for the interface's Java class name, mapped to this invoker type;
		/// java_class_ref, JniPeerMembers and ThresholdType all read from it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/syrilor/androidsdk/QueueListener", typeof (IQueueListenerInvoker));
	}

	/// <summary>
	/// Provides type safe access to event data in event handlers.
	/// </summary>
	public class ErrorEventArgs : global::System.EventArgs {
		Error p0;

		string p1;

		/// <summary>
		/// Keeps both OnError arguments exactly as given, including null ones, for handlers to read
		/// through P0 and P1.
		/// </summary>
		public ErrorEventArgs (Error p0, string p1) {
			this.p0 = p0;
			this.p1 = p1;
		}

		/// <summary>
		/// Gets parameter 0; appropriate for use in event handlers.
		/// </summary>
		public Error P0 {
			get { return p0; }
		}

		/// <summary>
		/// Gets parameter 1; appropriate for use in event handlers.
		/// </summary>
		public string P1 {
			get { return p1; }
		}
	}

	/// <summary>
	/// Provides type safe access to event data in event handlers.
	/// </summary>
	public class QueuePassedEventArgs : global::System.EventArgs {
		QueuePassedInfo p0;

		/// <summary>
		/// Holds the OnQueuePassed argument unchanged for handlers.
		/// </summary>
		public QueuePassedEventArgs (QueuePassedInfo p0) {
			this.p0 = p0;
		}

		/// <summary>
		/// Gets parameter 0; appropriate for use in event handlers.
		/// </summary>
		public QueuePassedInfo P0 {
			get { return p0; }
		}
	}

	/// <summary>
	/// Registered under a Java class name of its own, so Java code receives a real Java object
	/// whose calls land in the methods below.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/syrilor/androidsdk/QueueListenerImplementor")]
	sealed class IQueueListenerImplementor : global::Java.Lang.Object, IQueueListener {
		/// <summary>
		/// Passed as the sender to every handler, instead of this implementor.
		/// </summary>
		object sender;

		/// <summary>
		/// The Java object is allocated before the managed body runs, and its local reference is
		/// handed to the base with TransferLocalRef. FinishCreateInstance then runs the Java
		/// no-argument constructor on that handle, and only after that is sender stored.
		/// </summary>
		public IQueueListenerImplementor (object sender) : base (global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/syrilor/androidsdk/QueueListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		/// <summary>
		/// A public field rather than an event: callers combine or remove delegates on it directly,
		/// and a null value means the callback is ignored.
		/// </summary>
		public global::System.EventHandler<ErrorEventArgs> OnErrorHandler;

		public void OnError (global::Com.Syrilor.Androidsdk.Error p0, string p1)
		{
			// Copying the field into a local first means that a handler removed on another thread
			// between the null check and the call cannot cause a NullReferenceException.
			global::System.EventHandler<ErrorEventArgs> handler = this.OnErrorHandler;
			if (handler != null)
				handler (this.sender, new ErrorEventArgs (p0, p1));
		}

		public global::System.EventHandler OnQueueDisabledHandler;

		public void OnQueueDisabled ()
		{
			global::System.EventHandler handler = this.OnQueueDisabledHandler;
			// Callbacks without arguments send a fresh EventArgs each time.
			if (handler != null)
				handler (this.sender, new global::System.EventArgs ());
		}

		public global::System.EventHandler OnSyriLorUnavailableHandler;

		public void OnSyriLorUnavailable ()
		{
			global::System.EventHandler handler = this.OnSyriLorUnavailableHandler;
			if (handler != null)
				handler (this.sender, new global::System.EventArgs ());
		}

		public global::System.EventHandler<QueuePassedEventArgs> OnQueuePassedHandler;

		public void OnQueuePassed (global::Com.Syrilor.Androidsdk.QueuePassedInfo p0)
		{
			global::System.EventHandler<QueuePassedEventArgs> handler = this.OnQueuePassedHandler;
			if (handler != null)
				handler (this.sender, new QueuePassedEventArgs (p0));
		}

		public global::System.EventHandler OnQueueViewWillOpenHandler;

		public void OnQueueViewWillOpen ()
		{
			global::System.EventHandler handler = this.OnQueueViewWillOpenHandler;
			if (handler != null)
				handler (this.sender, new global::System.EventArgs ());
		}
		/// <summary>
		/// True only when all five handler fields are null; for example, with only
		/// OnQueuePassedHandler set, it returns false.
		/// </summary>
		internal static bool __IsEmpty (IQueueListenerImplementor value)
		{
			return value.OnErrorHandler == null && value.OnQueueDisabledHandler == null && value.OnSyriLorUnavailableHandler == null && value.OnQueuePassedHandler == null && value.OnQueueViewWillOpenHandler == null;
		}
	}

}
#pragma warning restore 1591
