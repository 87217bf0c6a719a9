/*
 * Wraps a Java object that implements the ActionAggregator interface so managed code can call it
 * as IActionAggregator. The constructor first checks the handle's class with Validate, then holds
 * a global reference to the object's concrete class; DetermineUserAction and AggregateAction look
 * up their JNI method IDs on that class once per wrapper and call through JNIEnv. The static n_
 * methods go the other way, turning handles from Java into managed objects and calling a managed
 * implementation. Dispose releases the global class reference before the base peer is released.
 */
using System;
using Android.Runtime;
using Com.Prisatix.Android.Agent.Measurement;
using Com.Prisatix.Android.Lifecycle.Action;
using Com.Prisatix.Android.Useraction;
using Java.Interop;


namespace Com.Prisatix.Android.Lifecycle {

	/// <summary>
	/// Registered under the Java interface name, so converting a Java object to IActionAggregator
	/// can yield this wrapper.
	/// </summary>
	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/ActionAggregator", DoNotGenerateAcw=true)]
	internal class IActionAggregatorInvoker : global::Java.Lang.Object, global::Com.Prisatix.Android.Lifecycle.IActionAggregator {

		/// <summary>
		/// Static table for the interface type; it supplies java_class_ref for Validate and the
		/// managed peer type, while the method calls below use the per-instance class_ref instead.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/prisatix/android/lifecycle/ActionAggregator", typeof (IActionAggregatorInvoker));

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
			// Returns the wrapped object's concrete class rather than the interface class.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's concrete Java class, owned by this wrapper from
		/// construction until Dispose; method IDs are resolved against it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed object for handle, creating a wrapper when none exists; transfer
		/// decides whether the handle is taken over.
		/// </summary>
		public static global::Com.Prisatix.Android.Lifecycle.IActionAggregator? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.IActionAggregator> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor, so an object that does not implement the interface
		/// never becomes a wrapper; the exception names the object's actual Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.prisatix.android.lifecycle.ActionAggregator'.");
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deleting only a non-zero reference and then zeroing the field means a second Dispose
			// deletes nothing.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IActionAggregatorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current JNI
			// frame, so it is promoted to a global one for the wrapper's lifetime and the local
			// one is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (this.Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Java-to-managed path: the string and point handles are read without taking ownership,
		/// the managed DetermineUserAction runs, and its result goes back as a new local reference
		/// for Java to own.
		/// </summary>
		static IntPtr n_DetermineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name, IntPtr native_point)
		{
			global::Com.Prisatix.Android.Lifecycle.IActionAggregator __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.IActionAggregator> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			string? name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
			global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? point = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (native_point, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Prisatix.Android.Useraction.IUserAction __ret = __this.DetermineUserAction (name!, point!);
			return JNIEnv.ToLocalJniHandle (__ret);
		}

#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate once and keeps it in the static field below.
		/// </summary>
		static Delegate GetDetermineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler ()
		{
			if (cb_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ == null)
				cb_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_DetermineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_);
			return cb_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
		}
#pragma warning restore 0169

		static Delegate? cb_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
		/// <summary>
		/// Cached per wrapper, not statically, because it is looked up on this object's class,
		/// which can differ from one wrapper to the next.
		/// </summary>
		IntPtr id_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
		public unsafe global::Com.Prisatix.Android.Useraction.IUserAction? DetermineUserAction (string? name, global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? point)
		{
			if (id_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ == IntPtr.Zero)
				id_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ = JNIEnv.GetMethodID (class_ref, "determineUserAction", "(Ljava/lang/String;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/useraction/UserAction;");
			// Creates a Java string as a local reference; it is deleted after the call returns.
			IntPtr native_name = JNIEnv.NewString (name);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_name);
			// A Java object argument is passed by its existing handle, so nothing new is created
			// and nothing needs freeing.
			__args [1] = new JValue (point);
			// TransferLocalRef hands the returned local reference to the peer, so no separate
			// delete is needed for it.
			global::Com.Prisatix.Android.Useraction.IUserAction? __ret = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.IUserAction> (JNIEnv.CallObjectMethod (Handle, id_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_name);
			return __ret;
		}

		/// <summary>
		/// Java-to-managed path for aggregateAction; userAction is passed on as is, so a null user
		/// action from Java reaches the managed implementation as null.
		/// </summary>
		static void n_AggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_ (IntPtr jnienv, IntPtr native__this, IntPtr native_action, IntPtr native_userAction, IntPtr native_controller)
		{
			global::Com.Prisatix.Android.Lifecycle.IActionAggregator __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.IActionAggregator> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction? action = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction> (native_action, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Prisatix.Android.Useraction.IUserAction? userAction = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.IUserAction> (native_userAction, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Prisatix.Android.Lifecycle.LifecycleController? controller = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.LifecycleController> (native_controller, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.AggregateAction (action!, userAction, controller!);
		}

#pragma warning disable 0169
		static Delegate GetAggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_Handler ()
		{
			if (cb_aggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_ == null)
				cb_aggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_AggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_);
			return cb_aggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_;
		}
#pragma warning restore 0169

		static Delegate? cb_aggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_;
		/// <summary>
		/// Resolved on first use against class_ref and then reused by this wrapper.
		/// </summary>
		IntPtr id_aggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_;
		public unsafe void AggregateAction (global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction? action, global::Com.Prisatix.Android.Useraction.IUserAction? userAction, global::Com.Prisatix.Android.Lifecycle.LifecycleController? controller)
		{
			if (id_aggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_ == IntPtr.Zero)
				id_aggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_ = JNIEnv.GetMethodID (class_ref, "aggregateAction", "(Lcom/prisatix/android/lifecycle/action/LifecycleAction;Lcom/prisatix/android/useraction/UserAction;Lcom/prisatix/android/lifecycle/LifecycleController;)V");
			// The three arguments must follow the order of the JNI signature: action, user action,
			// controller.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (action);
			__args [1] = new JValue (userAction);
			__args [2] = new JValue (controller);
			JNIEnv.CallVoidMethod (Handle, id_aggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_, __args);
		}

	}
}
