/*
 * Drives a Java engine object from managed code. One of two constructors creates it from an
 * application context, two identifier strings and a listener, optionally with layout and language
 * strings. After that, Run starts it on an activity (with or without a clearCache flag),
 * SetViewDelay passes an int setting, and two boolean getters report its state. Each managed call
 * becomes one Java call, looked up through the static _members table by name and signature. The n_
 * methods, whose delegates are built lazily, carry calls from Java into managed overrides.
 */
using Android.Runtime;
using Java.Interop;
using System;



namespace Com.Syrilor.Androidsdk
{
	/// <summary>
	/// Managed peer for com/syrilor/androidsdk/SyriLorEngine, the object that runs the queue
	/// flow; all state and logic stay in the Java class.
	/// </summary>
	[global::Android.Runtime.Register("com/syrilor/androidsdk/SyriLorEngine", DoNotGenerateAcw = true)]
	public class SyriLorEngine : global::Java.Lang.Object
	{

		/// <summary>
		/// JNI class reference for the engine's Java class, read from _members; it hides the base
		/// class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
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
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}



		/// <summary>
		/// Wraps an existing Java engine reference without running a Java constructor; the transfer
		/// value says whether the reference is taken over.
		/// </summary>
		protected SyriLorEngine (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Lcom/syrilor/androidsdk/QueueListener;)V", "")]
		public unsafe SyriLorEngine (global::Android.Content.Context applicationContext, string customerId, string eventOrAliasId, global::Com.Syrilor.Androidsdk.IQueueListener queueListener)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means Java created the object and activated this peer, so this
			// constructor must not create a second one.
			if (Handle != IntPtr.Zero)
				return;

			// Both identifier strings become local references that are kept until the Java
			// constructor returns.
			IntPtr native_customerId = JNIEnv.NewString (customerId);
			IntPtr native_eventOrAliasId = JNIEnv.NewString (eventOrAliasId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// The context goes over by its handle, or as a null Java reference when it is
				// null.
				__args [0] = new JniArgumentValue ((applicationContext == null) ? IntPtr.Zero : ((global::Java.Lang.Object) applicationContext).Handle);
				__args [1] = new JniArgumentValue (native_customerId);
				__args [2] = new JniArgumentValue (native_eventOrAliasId);
				// Because of the explicit cast, a listener implementation must derive from
				// Java.Lang.Object. Any other implementation throws InvalidCastException here,
				// after the strings were created, and the finally block still frees them.
				__args [3] = new JniArgumentValue ((queueListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) queueListener).Handle);
				// The signature order is context, customerId, eventOrAliasId, listener, matching
				// the four buffer slots. StartCreateInstance creates the object, SetHandle takes
				// over its reference, and FinishCreateInstance completes construction with the
				// same signature.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Lcom/syrilor/androidsdk/QueueListener;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Lcom/syrilor/androidsdk/QueueListener;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_customerId);
				JNIEnv.DeleteLocalRef (native_eventOrAliasId);
				// The context and listener wrappers are kept alive until the call ends, because
				// only their raw handles were copied into the buffer.
				GC.KeepAlive (applicationContext);
				GC.KeepAlive (queueListener);
			}
		}

		/// <summary>
		/// Same steps as the four-argument constructor, with layoutName and language inserted
		/// between the identifiers and the listener. That gives six slots in the order of the JNI
		/// signature.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lcom/syrilor/androidsdk/QueueListener;)V", "")]
		public unsafe SyriLorEngine (global::Android.Content.Context applicationContext, string customerId, string eventOrAliasId, string layoutName, string language, global::Com.Syrilor.Androidsdk.IQueueListener queueListener)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_customerId = JNIEnv.NewString (customerId);
			IntPtr native_eventOrAliasId = JNIEnv.NewString (eventOrAliasId);
			IntPtr native_layoutName = JNIEnv.NewString (layoutName);
			// Four string local references are made here, and each is deleted in the finally
			// block.
			IntPtr native_language = JNIEnv.NewString (language);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue ((applicationContext == null) ? IntPtr.Zero : ((global::Java.Lang.Object) applicationContext).Handle);
				__args [1] = new JniArgumentValue (native_customerId);
				__args [2] = new JniArgumentValue (native_eventOrAliasId);
				__args [3] = new JniArgumentValue (native_layoutName);
				__args [4] = new JniArgumentValue (native_language);
				__args [5] = new JniArgumentValue ((queueListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) queueListener).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lcom/syrilor/androidsdk/QueueListener;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lcom/syrilor/androidsdk/QueueListener;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_customerId);
				JNIEnv.DeleteLocalRef (native_eventOrAliasId);
				JNIEnv.DeleteLocalRef (native_layoutName);
				JNIEnv.DeleteLocalRef (native_language);
				GC.KeepAlive (applicationContext);
				GC.KeepAlive (queueListener);
			}
		}

		#pragma warning disable 0169
		static Delegate cb_isInQueue;
		#pragma warning restore 0169

		/// <summary>
		/// Creates and caches the isInQueue callback delegate the first time the runtime asks for
		/// it.
		/// </summary>
		static Delegate GetIsInQueueHandler ()
		{
			if (cb_isInQueue == null)
				cb_isInQueue = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsInQueue);
			return cb_isInQueue;
		}

		/// <summary>
		/// Called from Java on a managed subclass: finds the peer without owning the reference and
		/// returns its IsInQueue value.
		/// </summary>
		static bool n_IsInQueue (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Syrilor.Androidsdk.SyriLorEngine __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.SyriLorEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsInQueue;
		}

		public virtual unsafe bool IsInQueue {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/class[@name='SyriLorEngine']/method[@name='isInQueue' and count(parameter)=0]"
			[Register ("isInQueue", "()Z", "GetIsInQueueHandler")]
			get {
				// A boolean result needs no reference handling; the key is the Java name plus
				// "()Z".
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isInQueue.()Z", this, null);
			}
		}

		#pragma warning disable 0169
		static Delegate cb_IsRequestInProgress;
		#pragma warning restore 0169

		static Delegate GetIsRequestInProgressHandler ()
		{
			if (cb_IsRequestInProgress == null)
				cb_IsRequestInProgress = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsRequestInProgress);
			return cb_IsRequestInProgress;
		}

		static bool n_IsRequestInProgress (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Syrilor.Androidsdk.SyriLorEngine __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.SyriLorEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsRequestInProgress;
		}

		public virtual unsafe bool IsRequestInProgress {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/class[@name='SyriLorEngine']/method[@name='IsRequestInProgress' and count(parameter)=0]"
			[Register ("IsRequestInProgress", "()Z", "GetIsRequestInProgressHandler")]
			get {
				// The key keeps the Java method's capitalised name "IsRequestInProgress", which
				// JNI matches exactly. It must stay as written, here and in the Register
				// attribute, for the lookup to resolve.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("IsRequestInProgress.()Z", this, null);
			}
		}

		#pragma warning disable 0169
		static Delegate cb_run_Landroid_app_Activity_;
		#pragma warning restore 0169

		static Delegate GetRun_Landroid_app_Activity_Handler ()
		{
			if (cb_run_Landroid_app_Activity_ == null)
				cb_run_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Run_Landroid_app_Activity_);
			return cb_run_Landroid_app_Activity_;
		}

		static void n_Run_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity)
		{
			global::Com.Syrilor.Androidsdk.SyriLorEngine __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.SyriLorEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The activity is wrapped without taking over its reference and may be null; Run then
			// passes a null activity to Java as a null reference.
			global::Android.App.Activity? activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			__this.Run (activity);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/class[@name='SyriLorEngine']/method[@name='run' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("run", "(Landroid/app/Activity;)V", "GetRun_Landroid_app_Activity_Handler")]
		public virtual unsafe void Run (global::Android.App.Activity? activity)
		{
			// The try/finally only keeps the activity wrapper alive through the call; there are no
			// local references to delete.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("run.(Landroid/app/Activity;)V", this, __args);
			} finally {
				GC.KeepAlive (activity);
			}
		}

		#pragma warning disable 0169
		static Delegate cb_run_Landroid_app_Activity_Z;
		#pragma warning restore 0169

		static Delegate GetRun_Landroid_app_Activity_ZHandler ()
		{
			if (cb_run_Landroid_app_Activity_Z == null)
				cb_run_Landroid_app_Activity_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_V) n_Run_Landroid_app_Activity_Z);
			return cb_run_Landroid_app_Activity_Z;
		}

		static void n_Run_Landroid_app_Activity_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_activity, bool clearCache)
		{
			global::Com.Syrilor.Androidsdk.SyriLorEngine __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.SyriLorEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.App.Activity? activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			// Forwards the activity and the unchanged clearCache flag to the possibly overridden
			// two-argument Run.
			__this.Run (activity, clearCache);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/class[@name='SyriLorEngine']/method[@name='run' and count(parameter)=2 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='boolean']]"
		[Register ("run", "(Landroid/app/Activity;Z)V", "GetRun_Landroid_app_Activity_ZHandler")]
		public virtual unsafe void Run (global::Android.App.Activity? activity, bool clearCache)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				// The bool fills the jboolean slot declared as Z in the signature.
				__args [1] = new JniArgumentValue (clearCache);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("run.(Landroid/app/Activity;Z)V", this, __args);
			} finally {
				GC.KeepAlive (activity);
			}
		}

		#pragma warning disable 0169
		static Delegate cb_setViewDelay_I;
		#pragma warning restore 0169

		static Delegate GetSetViewDelay_IHandler ()
		{
			if (cb_setViewDelay_I == null)
				cb_setViewDelay_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetViewDelay_I);
			return cb_setViewDelay_I;
		}

		static void n_SetViewDelay_I (IntPtr jnienv, IntPtr native__this, int delayInterval)
		{
			global::Com.Syrilor.Androidsdk.SyriLorEngine __this = global::Java.Lang.Object.GetObject<global::Com.Syrilor.Androidsdk.SyriLorEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// delayInterval arrives as a plain JNI int and is passed straight to the managed
			// SetViewDelay.
			__this.SetViewDelay (delayInterval);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syrilor.androidsdk']/class[@name='SyriLorEngine']/method[@name='setViewDelay' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setViewDelay", "(I)V", "GetSetViewDelay_IHandler")]
		public virtual unsafe void SetViewDelay (int delayInterval)
		{
			// An int needs no references or keep-alive, so no try/finally is needed here.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (delayInterval);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setViewDelay.(I)V", this, __args);
		}

		/// <summary>
		/// Member table for the engine's Java class. All constructors and methods here resolve
		/// through it, so its class name must equal the Register name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/syrilor/androidsdk/SyriLorEngine", typeof (SyriLorEngine));
	}
}
