/*
 * Wraps a Java object that implements IAppStartAggregator. It is laid out like
 * ActionAggregatorImpl, with aggregatePlaceholder taking the place of aggregateAction. Calls from
 * C# become JNI calls on the Java object through the _members table. Calls from Java into an
 * override made by a managed subclass come back through cached delegates and the n_ methods. The
 * constructor takes an optional IActionNameCustomizer and creates the Java instance. Both methods
 * need the handle it sets.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Useraction {
	/// <java-name>
	/// com/prisatix/android/useraction/AppStartAggregatorImpl
	/// </java-name>
	[global::Android.Runtime.Register ("com/prisatix/android/useraction/AppStartAggregatorImpl", DoNotGenerateAcw=true)]
	public partial class AppStartAggregatorImpl : global::Java.Lang.Object, global::Com.Prisatix.Android.Lifecycle.Appstart.IAppStartAggregator {
		/// <summary>
		/// Holds the inbound delegate for aggregatePlaceholder. It is created on first use and then
		/// shared by every instance of the type.
		/// </summary>
		static Delegate? cb_aggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_;
#pragma warning disable 0169
		/// <summary>
		/// Looked up by name from the Register attribute on AggregatePlaceholder. It only builds
		/// the delegate the first time it is asked.
		/// </summary>
		static Delegate GetAggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_Handler ()
		{
			if (cb_aggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_ == null)
				cb_aggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_);
			return cb_aggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_;
		}

		/// <summary>
		/// Called from Java with the environment, the receiver and one placeholder segment handle.
		/// It runs the C# override of AggregatePlaceholder.
		/// </summary>
		static void n_AggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_placeholderSegment)
		{
			// Both lookups borrow Java's references with DoNotTransfer. Nothing is deleted when
			// this method returns.
			global::Com.Prisatix.Android.Useraction.AppStartAggregatorImpl __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.AppStartAggregatorImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Prisatix.Android.Useraction.AppStartPlaceholderSegment? placeholderSegment = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.AppStartPlaceholderSegment> (native_placeholderSegment, JniHandleOwnership.DoNotTransfer)!;
			__this.AggregatePlaceholder (placeholderSegment);
		}
#pragma warning restore 0169

		/// <summary>
		/// Inbound delegate cache for determineUserAction. It is kept separate from
		/// ActionAggregatorImpl's field of the same name because each class registers its own
		/// handlers.
		/// </summary>
		static Delegate? cb_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
#pragma warning disable 0169
		static Delegate GetDetermineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler ()
		{
			if (cb_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ == null)
				cb_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_DetermineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_);
			return cb_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
		}

		/// <summary>
		/// The string argument here is named appName rather than lifecycleOwner, but the JNI
		/// signature is the same as in ActionAggregatorImpl.
		/// </summary>
		static IntPtr n_DetermineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appName, IntPtr native_userActionStartPoint)
		{
			global::Com.Prisatix.Android.Useraction.AppStartAggregatorImpl __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.AppStartAggregatorImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string appName = JNIEnv.GetString (native_appName, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? userActionStartPoint = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (native_userActionStartPoint, JniHandleOwnership.DoNotTransfer)!;
			// The override's result goes back to Java as a new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.DetermineUserAction (appName, userActionStartPoint));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Peer table keyed by this class's Java name. Method IDs for both outbound calls and for
		/// the constructor are resolved through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/useraction/AppStartAggregatorImpl", typeof (AppStartAggregatorImpl));
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Wrapping constructor for an existing Java object. It does not create a new Java
		/// instance.
		/// </summary>
		protected AppStartAggregatorImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Lcom/prisatix/android/useraction/ActionNameCustomizer;)V", "")]
		public unsafe AppStartAggregatorImpl (global::Com.Prisatix.Android.Useraction.IActionNameCustomizer? nameCustomizer) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When the handle is already set, the Java side has created the object, so the JNI
			// constructor call is skipped.
			if (	((global::Java.Lang.Object) this).Handle != IntPtr.Zero 
			) return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) nameCustomizer) == null ? IntPtr.Zero : ((global::Java.Lang.Object) nameCustomizer).Handle);
				const string __id = "(Lcom/prisatix/android/useraction/ActionNameCustomizer;)V";
				// Allocates the Java instance for the runtime type, which may be a managed
				// subclass. The constructor itself runs in FinishCreateInstance after the handle
				// is stored.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps nameCustomizer reachable until the JNI constructor call has finished using
				// its handle.
				GC.KeepAlive (nameCustomizer);
			}
		}

		/// <java-name>
		/// aggregatePlaceholder
		/// </java-name>
		[global::Android.Runtime.Register ("aggregatePlaceholder", "(Lcom/prisatix/android/useraction/AppStartPlaceholderSegment;)V", "GetAggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_Handler")]
		public virtual unsafe void AggregatePlaceholder (global::Com.Prisatix.Android.Useraction.AppStartPlaceholderSegment? placeholderSegment)
		{
			const string __id = "aggregatePlaceholder.(Lcom/prisatix/android/useraction/AppStartPlaceholderSegment;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null segment is sent as Java null. Otherwise the wrapper's existing handle is
				// passed without being copied to a new reference.
				__args [0] = new JniArgumentValue (placeholderSegment == null ? IntPtr.Zero : ((global::Java.Lang.Object) placeholderSegment).Handle);
				// Dispatch follows the same rule as the other outbound calls: non-virtual for
				// managed subclasses, so a base call lands in the Java code.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (placeholderSegment);
			}
		}

		/// <java-name>
		/// determineUserAction
		/// </java-name>
		[global::Android.Runtime.Register ("determineUserAction", "(Ljava/lang/String;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/useraction/UserAction;", "GetDetermineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler")]
		public virtual unsafe global::Com.Prisatix.Android.Useraction.IUserAction? DetermineUserAction (string appName, global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? userActionStartPoint)
		{
			const string __id = "determineUserAction.(Ljava/lang/String;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/useraction/UserAction;";
			// The local string reference created here is released in the finally block, whether
			// the call returns or throws.
			IntPtr native_appName = JNIEnv.NewString (appName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_appName);
				__args [1] = new JniArgumentValue (userActionStartPoint == null ? IntPtr.Zero : ((global::Java.Lang.Object) userActionStartPoint).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The wrapper takes over the returned local reference. A null handle gives a null
				// result.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.IUserAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_appName);
				GC.KeepAlive (userActionStartPoint);
			}
		}

	}
}
