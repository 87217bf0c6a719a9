/*
 * Wraps a Java factory that builds a user action from a name and a starting MeasurementPoint.
 * CreateUserAction converts the name to a temporary Java string, passes it with the point's
 * handle, and wraps the returned Java object as IUserAction. Java calls to createUserAction on an
 * instance with a managed override come back through the cached delegate and n_CreateUserAction.
 * That path converts the two arguments to managed objects and converts the result back to a JNI
 * handle.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Useraction {
	[global::Android.Runtime.Register ("com/prisatix/android/useraction/UserActionFactoryImpl", DoNotGenerateAcw=true)]
	public partial class UserActionFactoryImpl : global::Java.Lang.Object, global::Com.Prisatix.Android.Useraction.IUserActionFactory {

		/// <summary>
		/// Shared lookup table for this Java class; the constructor and CreateUserAction both
		/// resolve their Java members through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/useraction/UserActionFactoryImpl", typeof (UserActionFactoryImpl));
		internal static IntPtr class_ref {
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

		protected UserActionFactoryImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe UserActionFactoryImpl () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o;
				// The no-argument Java constructor is used, so no argument array is needed; the
				// Handle check above skips this step when Java created the object first.
				o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate cb_createUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
		#pragma warning disable 0169
		static Delegate GetCreateUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler ()
		{
			// Builds the marshalling delegate once, for the "PPLL_L" shape of two object arguments
			// and an object result, and caches it for later lookups.
			if (cb_createUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ == null)
				cb_createUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_CreateUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_);
			return cb_createUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_;
		}

		static IntPtr n_CreateUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name, IntPtr native_startPoint)
		{
			global::Com.Prisatix.Android.Useraction.UserActionFactoryImpl __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.UserActionFactoryImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
			// Both arguments are borrowed from the JNI frame; name and startPoint may each be null
			// and are passed to the override as they are.
			global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? startPoint = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (native_startPoint, JniHandleOwnership.DoNotTransfer);
			global::Com.Prisatix.Android.Useraction.IUserAction __ret = __this.CreateUserAction (name, startPoint);
			// The returned action is handed back to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
		#pragma warning restore 0169

		[global::Android.Runtime.Register ("createUserAction", "(Ljava/lang/String;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/useraction/UserAction;", "GetCreateUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler")]
		public unsafe virtual global::Com.Prisatix.Android.Useraction.IUserAction CreateUserAction (string? name, global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? startPoint)
		{
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_name);
				// A null startPoint becomes a zero handle. The string and the point must sit in
				// this order to match the descriptor's (String, MeasurementPoint) parameter list.
				__args [1] = new JniArgumentValue (startPoint == null ? IntPtr.Zero : ((global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint) startPoint).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createUserAction.(Ljava/lang/String;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/useraction/UserAction;", this, __args);
				// The result is wrapped as the IUserAction interface and owns the returned local
				// reference; the ! does not guard against Java returning null.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.IUserAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			// The temporary name string is always deleted, and startPoint is kept alive until Java
			// has returned from using its handle.
			JNIEnv.DeleteLocalRef (native_name);
			GC.KeepAlive (startPoint);
			}
		}

	}
}
