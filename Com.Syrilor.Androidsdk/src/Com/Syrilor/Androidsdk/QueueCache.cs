/*
 * Lets managed code use a Java queue-cache object. It can read an empty flag, two URL strings and
 * a Calendar expiry, clear the cache, or replace all three values in one update call. Calls from
 * managed code go through the static _members table, which finds each Java method by a
 * "name.signature" key. Calls from Java come in through the static n_ methods, whose delegates the
 * Get...Handler methods build once and cache. Each instance holds one Java handle: the public
 * constructor creates a new Java object, and the protected one wraps an existing one.
 */
using Android.Runtime;
using Java.Interop;
using System;



namespace Com.Syrilor.Androidsdk
{
	/// <summary>
	/// Managed peer for the Java class com/syrilor/androidsdk/QueueCache; every member forwards to
	/// the Java object through JNI, so queue state lives on the Java side, not in this wrapper.
	/// </summary>
	[global::Android.Runtime.Register("com/syrilor/androidsdk/QueueCache", DoNotGenerateAcw = true)]
	public class QueueCache : global::Java.Lang.Object
	{

		/// <summary>
		/// JNI class reference for this Java type, read from the shared _members table; the new
		/// modifier hides the base class's own class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base class this type's member table, so method IDs are looked up on this Java
		/// class and not on java.lang.Object.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this binding's Java class to the base class from the same _members table as
		/// class_ref, so both always name the same class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports QueueCache as the managed type bound to that class, again through _members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}



		/// <summary>
		/// Wraps a Java object that already exists, as when the runtime turns a passed-in or
		/// returned reference into a managed instance. No Java constructor runs, and the transfer
		/// value decides whether this wrapper takes over the incoming reference.
		/// </summary>
		protected QueueCache (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe QueueCache (global::Android.Content.Context context, string customerId, string eventOrAliasId)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call leaves no handle. A non-zero one here means the Java side already
			// built this object and activated the managed peer, and creating another would give
			// one wrapper two Java objects.
			if (Handle != IntPtr.Zero)
				return;

			// The strings become JNI local references that must stay alive until the Java
			// constructor has run, so they are freed only in the finally block.
			IntPtr native_customerId = JNIEnv.NewString (customerId);
			IntPtr native_eventOrAliasId = JNIEnv.NewString (eventOrAliasId);
			try {
				// Arguments sit in a stack buffer in the exact order of the JNI signature
				// (context, customerId, eventOrAliasId); a null context goes over as a null Java
				// reference.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_customerId);
				__args [2] = new JniArgumentValue (native_eventOrAliasId);
				// StartCreateInstance creates the Java object for the runtime type and
				// FinishCreateInstance completes construction. Both must use the same signature
				// string as the Register attribute above.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
				// TransferLocalRef makes this wrapper take over the returned local reference, so
				// it is not deleted separately.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// Deleting here in finally means a Java exception from the constructor does not
				// leak the two local references.
				JNIEnv.DeleteLocalRef (native_customerId);
				JNIEnv.DeleteLocalRef (native_eventOrAliasId);
				// Keeps the context wrapper alive until the call ends, since only its raw handle
				// was copied into the argument buffer.
				GC.KeepAlive (context);
			}
		}

		#pragma warning disable 0169
		static Delegate cb_isEmpty;
		#pragma warning restore 0169

		/// <summary>
		/// The Register attribute on IsEmpty names this method, so the runtime can get a native
		/// entry point when a managed subclass overrides IsEmpty; the delegate is created only on
		/// the first request.
		/// </summary>
		static Delegate GetIsEmptyHandler ()
		{
			if (cb_isEmpty == null)
				cb_isEmpty = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsEmpty);
			return cb_isEmpty;
		}

		/// <summary>
		/// Entry point from Java: finds the managed peer for the Java this pointer with
		/// DoNotTransfer, because that reference belongs to the JNI caller, and returns the
		/// possibly overridden IsEmpty value.
		/// </summary>
		static bool n_IsEmpty (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Syrilor.Androidsdk.QueueCache __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.QueueCache> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsEmpty;
		}

		public virtual unsafe bool IsEmpty {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/class[@name='QueueCache']/method[@name='isEmpty' and count(parameter)=0]"
			[Register ("isEmpty", "()Z", "GetIsEmptyHandler")]
			get {
				// The "isEmpty.()Z" key is the Java method name plus its JNI signature, which
				// _members resolves and caches. For a managed subclass the helper makes a
				// non-virtual call to this class's method, so a base call from an override does
				// not come back here through Java.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isEmpty.()Z", this, null);
			}
		}

		#pragma warning disable 0169
		static Delegate cb_getQueueUrl;
		#pragma warning restore 0169

		static Delegate GetGetQueueUrlHandler ()
		{
			if (cb_getQueueUrl == null)
				cb_getQueueUrl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetQueueUrl);
			return cb_getQueueUrl;
		}

		/// <summary>
		/// Returns a new Java string as a local reference for the Java caller; TargetUrl below uses
		/// the same pattern.
		/// </summary>
		static IntPtr n_GetQueueUrl (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Syrilor.Androidsdk.QueueCache __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.QueueCache> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.QueueUrl);
		}

		public virtual unsafe string? QueueUrl {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/class[@name='QueueCache']/method[@name='getQueueUrl' and count(parameter)=0]"
			[Register ("getQueueUrl", "()Ljava/lang/String;", "GetGetQueueUrlHandler")]
			get {
				// The Java result is a local reference; GetString reads it into a managed string
				// and, with TransferLocalRef, releases it in the same step.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getQueueUrl.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		#pragma warning disable 0169
		static Delegate cb_getTargetUrl;
		#pragma warning restore 0169

		static Delegate GetGetTargetUrlHandler ()
		{
			if (cb_getTargetUrl == null)
				cb_getTargetUrl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTargetUrl);
			return cb_getTargetUrl;
		}

		static IntPtr n_GetTargetUrl (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Syrilor.Androidsdk.QueueCache __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.QueueCache> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.TargetUrl);
		}

		public virtual unsafe string? TargetUrl {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/class[@name='QueueCache']/method[@name='getTargetUrl' and count(parameter)=0]"
			[Register ("getTargetUrl", "()Ljava/lang/String;", "GetGetTargetUrlHandler")]
			get {
				// Same conversion as QueueUrl: one Java call, then the local reference is read and
				// released together.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getTargetUrl.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		#pragma warning disable 0169
		static Delegate cb_getUrlTtl;
		#pragma warning restore 0169

		static Delegate GetGetUrlTtlHandler ()
		{
			if (cb_getUrlTtl == null)
				cb_getUrlTtl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUrlTtl);
			return cb_getUrlTtl;
		}

		static IntPtr n_GetUrlTtl (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Syrilor.Androidsdk.QueueCache __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.QueueCache> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives Java a fresh local reference to the override's Calendar; the
			// wrapper's own handle stays owned by the managed object.
			return JNIEnv.ToLocalJniHandle (__this.UrlTtl);
		}

		public virtual unsafe global::Java.Util.Calendar? UrlTtl {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/class[@name='QueueCache']/method[@name='getUrlTtl' and count(parameter)=0]"
			[Register ("getUrlTtl", "()Ljava/util/Calendar;", "GetGetUrlTtlHandler")]
			get {
				// GetObject wraps the returned local reference as a Calendar and takes it over
				// through TransferLocalRef.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getUrlTtl.()Ljava/util/Calendar;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		#pragma warning disable 0169
		static Delegate cb_clear;
		#pragma warning restore 0169

		static Delegate GetClearHandler ()
		{
			if (cb_clear == null)
				cb_clear = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Clear);
			return cb_clear;
		}

		static void n_Clear (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Syrilor.Androidsdk.QueueCache __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.QueueCache> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards to the possibly overridden Clear; nothing is returned to Java.
			__this.Clear ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/class[@name='QueueCache']/method[@name='clear' and count(parameter)=0]"
		[Register ("clear", "()V", "GetClearHandler")]
		public virtual unsafe void Clear ()
		{
			// Clear takes no arguments, so a null argument pointer is passed.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("clear.()V", this, null);
		}

		#pragma warning disable 0169
		static Delegate cb_update_Ljava_lang_String_Ljava_util_Calendar_Ljava_lang_String_;
		#pragma warning restore 0169

		static Delegate GetUpdate_Ljava_lang_String_Ljava_util_Calendar_Ljava_lang_String_Handler ()
		{
			if (cb_update_Ljava_lang_String_Ljava_util_Calendar_Ljava_lang_String_ == null)
				cb_update_Ljava_lang_String_Ljava_util_Calendar_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_Update_Ljava_lang_String_Ljava_util_Calendar_Ljava_lang_String_);
			return cb_update_Ljava_lang_String_Ljava_util_Calendar_Ljava_lang_String_;
		}

		static void n_Update_Ljava_lang_String_Ljava_util_Calendar_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_queueUrl, IntPtr native_urlTtl, IntPtr native_targetUrl)
		{
			global::Com.Syrilor.Androidsdk.QueueCache __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.QueueCache> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Arguments arrive in the signature order queueUrl, urlTtl, targetUrl. Each is
			// converted with DoNotTransfer because the references belong to the calling Java
			// frame.
			string? queueUrl = JNIEnv.GetString (native_queueUrl, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Util.Calendar? urlTtl = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_urlTtl, JniHandleOwnership.DoNotTransfer)!;
			string? targetUrl = JNIEnv.GetString (native_targetUrl, JniHandleOwnership.DoNotTransfer)!;
			__this.Update (queueUrl, urlTtl, targetUrl);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/class[@name='QueueCache']/method[@name='update' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Calendar'] and parameter[3][@type='java.lang.String']]"
		[Register ("update", "(Ljava/lang/String;Ljava/util/Calendar;Ljava/lang/String;)V", "GetUpdate_Ljava_lang_String_Ljava_util_Calendar_Ljava_lang_String_Handler")]
		public virtual unsafe void Update (string? queueUrl, global::Java.Util.Calendar? urlTtl, string? targetUrl)
		{
			// Only the two strings need new local references; the Calendar already has a handle,
			// which is taken straight from its wrapper for slot 1.
			IntPtr native_queueUrl = JNIEnv.NewString (queueUrl);
			IntPtr native_targetUrl = JNIEnv.NewString (targetUrl);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_queueUrl);
				__args [1] = new JniArgumentValue ((urlTtl == null) ? IntPtr.Zero : ((global::Java.Lang.Object) urlTtl).Handle);
				__args [2] = new JniArgumentValue (native_targetUrl);
				// One Java call receives all three values together, in the order queueUrl, urlTtl,
				// targetUrl fixed by the signature.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("update.(Ljava/lang/String;Ljava/util/Calendar;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_queueUrl);
				JNIEnv.DeleteLocalRef (native_targetUrl);
				// urlTtl is kept alive because only its raw handle went into the buffer. The
				// strings need no such step: their references were made here and are deleted just
				// above.
				GC.KeepAlive (urlTtl);
			}
		}

		/// <summary>
		/// Shared by all instances. It maps this managed type to the Java class by its JNI name and
		/// caches the class reference and the method IDs that every member above uses, so the name
		/// must match the Register attribute.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/syrilor/androidsdk/QueueCache", typeof (QueueCache));
	}
}
