/*
 * Lets managed code create the Java class com/prisatix/android/ragetap/detection/RageTapDetector
 * and call its four instance methods through JNI. The static _members table holds the Java class
 * and finds each method by a string that joins its name and JNI signature. Every public method
 * packs its arguments into a stack array of JniArgumentValue and passes it to _members. Calls also
 * run the other way: each Register attribute names a Get...Handler method that builds, on first
 * use, a delegate around a static n_ method. That method turns raw JNI handles back into managed
 * objects and calls the virtual method, so a managed subclass override can be reached from Java.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Com.Prisatix.Android.Ragetap.Detection {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTapDetector']"
	[global::Android.Runtime.Register ("com/prisatix/android/ragetap/detection/RageTapDetector", DoNotGenerateAcw=true)]
	public class RageTapDetector : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI handle of the Java class, read from _members. It is internal so other types in
		/// this assembly can use the same class handle without looking it up again.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base class which Java class
		/// and managed type this wrapper stands for. Both are read from _members, so they cannot
		/// point at different classes.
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
		/// The runtime uses this constructor to wrap a Java object that already exists, such as one
		/// returned from a JNI call. The transfer value says whether the wrapper takes over the
		/// given reference or only borrows it.
		/// </summary>
		protected RageTapDetector (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTapDetector']/constructor[@name='RageTapDetector' and count(parameter)=3 and parameter[1][@type='java.util.List&lt;com.prisatix.android.ragetap.detection.IRageTapListener&gt;'] and parameter[2][@type='java.util.concurrent.ScheduledExecutorService'] and parameter[3][@type='com.prisatix.android.agent.TimeLineProvider']]"
		[Register (".ctor", "(Ljava/util/List;Ljava/util/concurrent/ScheduledExecutorService;Lcom/prisatix/android/agent/TimeLineProvider;)V", "")]
		public unsafe RageTapDetector (System.Collections.Generic.IList<global::Com.Prisatix.Android.Ragetap.Detection.IRageTapListener>? listeners, global::Java.Util.Concurrent.IScheduledExecutorService? executor, global::Prisatix.Xamarin.Binding.Android.TimeLineProvider? timeLineProvider) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when this managed object is being attached to a Java object
			// that was created first. Creating a second Java instance here would replace that
			// handle, so construction stops.
			if (Handle != IntPtr.Zero)
				return;

			// The managed list must become a Java list before the call. The local reference
			// created here belongs to this constructor, and the finally block releases it whether
			// or not construction throws.
			var native_listeners = global::Android.Runtime.JavaList<global::Com.Prisatix.Android.Ragetap.Detection.IRageTapListener?>.ToLocalJniHandle (listeners);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_listeners);
				// A null executor or timeLineProvider is passed to Java as a null reference
				// (IntPtr.Zero); this constructor does not reject it.
				__args [1] = new JniArgumentValue ((executor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) executor).Handle);
				__args [2] = new JniArgumentValue ((timeLineProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timeLineProvider).Handle);
				// Passing GetType() instead of typeof(RageTapDetector) lets a managed subclass be
				// built with its own Java class. The signature string must match the Java
				// constructor exactly: List, ScheduledExecutorService and TimeLineProvider in,
				// void out.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/List;Ljava/util/concurrent/ScheduledExecutorService;Lcom/prisatix/android/agent/TimeLineProvider;)V", GetType (), __args);
				// The new local reference is handed to this wrapper before FinishCreateInstance
				// runs, so the managed peer is already attached when construction completes.
				// FinishCreateInstance receives the same signature and the same arguments.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/List;Ljava/util/concurrent/ScheduledExecutorService;Lcom/prisatix/android/agent/TimeLineProvider;)V", this, __args);
			} finally {
				// The list's local reference is deleted because JNI allows only a limited number
				// of local references at a time. The KeepAlive calls keep the garbage collector
				// from finalizing the arguments until the JNI calls above have finished, because
				// __args holds only their raw handles.
				JNIEnv.DeleteLocalRef (native_listeners);
				global::System.GC.KeepAlive (listeners);
				global::System.GC.KeepAlive (executor);
				global::System.GC.KeepAlive (timeLineProvider);
			}
		}

		/// <summary>
		/// Caches the delegate for the Java-to-managed path of evaluateAndReset. It is created on
		/// the first request and reused afterwards.
		/// </summary>
		static Delegate? cb_evaluateAndReset;
		static Delegate GetEvaluateAndResetHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps n_EvaluateAndReset, so the runtime can
			// register it as the native implementation when a managed subclass is bound to Java.
			if (cb_evaluateAndReset == null)
				cb_evaluateAndReset = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_EvaluateAndReset);
			return cb_evaluateAndReset;
		}

		/// <summary>
		/// Entry point from Java. It finds the managed wrapper for native__this without taking over
		/// the caller's reference, then dispatches through the virtual method so that a subclass
		/// override runs.
		/// </summary>
		static void n_EvaluateAndReset (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.RageTapDetector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EvaluateAndReset ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTapDetector']/method[@name='evaluateAndReset' and count(parameter)=0]"
		[Register ("evaluateAndReset", "()V", "GetEvaluateAndResetHandler")]
		public virtual unsafe void EvaluateAndReset ()
		{
			// The id joins the Java method name and its JNI descriptor. "()V" means no parameters
			// and a void return, so null is passed in place of an argument array.
			const string __id = "evaluateAndReset.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate? cb_onNewSession_Lcom_prisatix_android_agent_data_Session_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the onNewSession callback delegate on first request and returns the cached one on
		/// later calls.
		/// </summary>
		static Delegate GetOnNewSession_Lcom_prisatix_android_agent_data_Session_Handler ()
		{
			if (cb_onNewSession_Lcom_prisatix_android_agent_data_Session_ == null)
				cb_onNewSession_Lcom_prisatix_android_agent_data_Session_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnNewSession_Lcom_prisatix_android_agent_data_Session_);
			return cb_onNewSession_Lcom_prisatix_android_agent_data_Session_;
		}

		static void n_OnNewSession_Lcom_prisatix_android_agent_data_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_session)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.RageTapDetector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The session is converted with DoNotTransfer because its reference belongs to the JNI
			// caller. The ! only silences the nullability warning; it does not check that Java
			// passed a non-null session.
			var session = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Data.Session> (native_session, JniHandleOwnership.DoNotTransfer)!;
			__this.OnNewSession (session);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTapDetector']/method[@name='onNewSession' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.data.Session']]"
		[Register ("onNewSession", "(Lcom/prisatix/android/agent/data/Session;)V", "GetOnNewSession_Lcom_prisatix_android_agent_data_Session_Handler")]
		public virtual unsafe void OnNewSession (global::Prisatix.Xamarin.Binding.Android.Data.Session? session)
		{
			const string __id = "onNewSession.(Lcom/prisatix/android/agent/data/Session;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null session is passed to Java as a null reference instead of a handle.
				__args [0] = new JniArgumentValue ((session == null) ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps session reachable until the call returns, because only its raw handle was
				// copied into __args.
				global::System.GC.KeepAlive (session);
			}
		}

		static Delegate? cb_onTapDetected_Lcom_prisatix_android_ragetap_detection_TapData_;
#pragma warning disable 0169
		static Delegate GetOnTapDetected_Lcom_prisatix_android_ragetap_detection_TapData_Handler ()
		{
			if (cb_onTapDetected_Lcom_prisatix_android_ragetap_detection_TapData_ == null)
				cb_onTapDetected_Lcom_prisatix_android_ragetap_detection_TapData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnTapDetected_Lcom_prisatix_android_ragetap_detection_TapData_);
			return cb_onTapDetected_Lcom_prisatix_android_ragetap_detection_TapData_;
		}

		/// <summary>
		/// Unwraps the arguments the same way as the onNewSession callback, but converts the
		/// argument to the managed TapData wrapper.
		/// </summary>
		static void n_OnTapDetected_Lcom_prisatix_android_ragetap_detection_TapData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_tap)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.RageTapDetector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var tap = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.TapData> (native_tap, JniHandleOwnership.DoNotTransfer)!;
			__this.OnTapDetected (tap);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTapDetector']/method[@name='onTapDetected' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.ragetap.detection.TapData']]"
		[Register ("onTapDetected", "(Lcom/prisatix/android/ragetap/detection/TapData;)V", "GetOnTapDetected_Lcom_prisatix_android_ragetap_detection_TapData_Handler")]
		public virtual unsafe void OnTapDetected (global::Com.Prisatix.Android.Ragetap.Detection.TapData? tap)
		{
			// The descriptor "(L...TapData;)V" means a single TapData argument and no return
			// value. A null tap is passed to Java as a null reference.
			const string __id = "onTapDetected.(Lcom/prisatix/android/ragetap/detection/TapData;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((tap == null) ? IntPtr.Zero : ((global::Java.Lang.Object) tap).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (tap);
			}
		}

		static Delegate? cb_onTimespanTimeout;
		static Delegate GetOnTimespanTimeoutHandler ()
		{
			if (cb_onTimespanTimeout == null)
				cb_onTimespanTimeout = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnTimespanTimeout);
			return cb_onTimespanTimeout;
		}

		static void n_OnTimespanTimeout (IntPtr jnienv, IntPtr native__this)
		{
			// Like n_EvaluateAndReset, this takes no argument beyond the receiver and forwards
			// straight to the virtual method.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Ragetap.Detection.RageTapDetector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnTimespanTimeout ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.ragetap.detection']/class[@name='RageTapDetector']/method[@name='onTimespanTimeout' and count(parameter)=0]"
		[Register ("onTimespanTimeout", "()V", "GetOnTimespanTimeoutHandler")]
		public virtual unsafe void OnTimespanTimeout ()
		{
			// This method takes no arguments, so, like EvaluateAndReset, it needs no try/finally
			// or KeepAlive.
			const string __id = "onTimespanTimeout.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// A single table per class that binds the Java class name to this managed type. Every
		/// class handle, method lookup and constructor call in this class goes through it, and it
		/// is set up once before the type is first used.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/ragetap/detection/RageTapDetector", typeof (RageTapDetector));
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Exposes the same table to the base class, so shared Java.Lang.Object code finds this
			// type's members.
			get { return _members; }
		}
	}
}
