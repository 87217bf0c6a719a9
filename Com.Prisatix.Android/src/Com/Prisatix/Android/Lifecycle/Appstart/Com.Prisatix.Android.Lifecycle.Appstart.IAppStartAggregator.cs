/*
 * Wraps a Java object that implements AppStartAggregator, so that managed code can call its
 * aggregatePlaceholder and determineUserAction methods. Construction first checks that the
 * handle's object implements the interface, then keeps a global reference to the object's actual
 * class. Method IDs are resolved against that class on first use and cached per instance. For the
 * reverse direction, each method has a cached delegate and a static trampoline, so Java can call a
 * managed implementation: the trampoline resolves handles into managed objects and, for
 * determineUserAction, turns the managed result back into a JNI handle.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Prisatix.Android.Lifecycle.Appstart {
	[Register ("com/prisatix/android/lifecycle/appstart/AppStartAggregator", DoNotGenerateAcw=true)]
	internal class IAppStartAggregatorInvoker : global::Java.Lang.Object, IAppStartAggregator {
		/// <summary>
		/// A global reference to the implementing Java class. Method lookups and ThresholdClass
		/// read it, and Dispose frees it.
		/// </summary>
		IntPtr class_ref;

		public static new IAppStartAggregator? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IAppStartAggregator> (handle, transfer);
		}

		/// <summary>
		/// Type check that runs before the base constructor stores the handle. A mismatch throws an
		/// InvalidCastException with both class names, and nothing gets bound.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.prisatix.android.lifecycle.appstart.AppStartAggregator"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deletes the global class reference once and clears the field, so a repeated Dispose
			// does not delete it again.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IAppStartAggregatorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class handle comes back as a local reference, valid only in the current JNI
			// frame. The global copy kept here is what the later GetMethodID calls use.
			IntPtr local_ref  = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached delegates for the two Java-callable methods. Each stays null until its handler
		/// method first runs.
		/// </summary>
		static Delegate cb_aggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_;
		static Delegate cb_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
		/// <summary>
		/// The handle of the interface class, which Validate checks instances against.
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
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Creates the aggregatePlaceholder delegate on first request and then reuses the same
		/// instance.
		/// </summary>
		static Delegate GetAggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_Handler ()
		{
			if (cb_aggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_ == null)
				cb_aggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_);
			return cb_aggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_;
		}

		/// <summary>
		/// Called from Java on a managed implementation. It resolves the segment without taking
		/// ownership of the caller's local reference.
		/// </summary>
		static void n_AggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IAppStartAggregator __this = global::Java.Lang.Object.GetObject<IAppStartAggregator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Com.Prisatix.Android.Useraction.AppStartPlaceholderSegment p0 = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Useraction.AppStartPlaceholderSegment> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.AggregatePlaceholder (p0);
		}

#pragma warning disable 0169
		IntPtr id_aggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_;
		// Metadata.xml XPath method reference: path="/package[@name='com.prisatix.android.lifecycle.appstart']/interface[@name='AppStartAggregator']/method[@name='aggregatePlaceholder' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.useraction.AppStartPlaceholderSegment']]"
		public unsafe void AggregatePlaceholder (Com.Prisatix.Android.Useraction.AppStartPlaceholderSegment? p0)
		{
			// Resolves the method ID against the implementing class on the first call, then reuses
			// it from this instance's field.
			if (id_aggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_ == IntPtr.Zero)
				id_aggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_ = JNIEnv.GetMethodID (class_ref, "aggregatePlaceholder", "(Lcom/prisatix/android/useraction/AppStartPlaceholderSegment;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// A virtual JNI call with a single argument. A null segment is passed to Java as null.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_aggregatePlaceholder_Lcom_prisatix_android_useraction_AppStartPlaceholderSegment_, __args);
		}
#pragma warning restore 0169

		/// <summary>
		/// Creates the delegate for determineUserAction. The marshal type _JniMarshal_PPLL_L takes
		/// two reference parameters and returns a reference.
		/// </summary>
		static Delegate GetDetermineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler ()
		{
			if (cb_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ == null)
				cb_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_DetermineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_);
			return cb_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
		}

		/// <summary>
		/// Converts the string and measurement point without taking ownership, then runs the
		/// managed DetermineUserAction.
		/// </summary>
		static IntPtr n_DetermineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			IAppStartAggregator __this = global::Java.Lang.Object.GetObject<IAppStartAggregator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			Com.Prisatix.Android.Agent.Measurement.MeasurementPoint p1 = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			// The managed result is turned into a new local reference. It is handed back to the
			// Java caller, which then owns it.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.DetermineUserAction (p0, p1));
			return __ret;
		}

#pragma warning disable 0169
		IntPtr id_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
		// Metadata.xml XPath method reference: path="/package[@name='com.prisatix.android.lifecycle.appstart']/interface[@name='AppStartAggregator']/method[@name='determineUserAction' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.prisatix.android.agent.measurement.MeasurementPoint']]"
		public unsafe Com.Prisatix.Android.Useraction.IUserAction? DetermineUserAction (string? p0, Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? p1)
		{
			// The signature also fixes the return type, UserAction. The Java method must return
			// that type for GetMethodID to find it.
			if (id_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ == IntPtr.Zero)
				id_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ = JNIEnv.GetMethodID (class_ref, "determineUserAction", "(Ljava/lang/String;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/useraction/UserAction;");
			// A local reference to a new Java string. It is freed after the call returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// CallObjectMethod returns a local reference. TransferLocalRef lets the wrapper
			// returned by GetObject take that reference over, so it is not deleted separately.
			Com.Prisatix.Android.Useraction.IUserAction __ret = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Useraction.IUserAction> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_determineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_, __args), JniHandleOwnership.TransferLocalRef)!;
			// The string is freed only after the call. If the Java method throws before this
			// point, the reference is not freed here.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps the Java interface name to this wrapper type. java_class_ref and ThresholdType use
		/// it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/lifecycle/appstart/AppStartAggregator", typeof (IAppStartAggregatorInvoker));
	}
}
