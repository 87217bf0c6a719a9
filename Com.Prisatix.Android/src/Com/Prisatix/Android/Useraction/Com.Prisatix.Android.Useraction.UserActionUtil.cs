/*
 * Exposes two static Java helpers that return a DTXAutoAction, or null, for an action name and a
 * starting MeasurementPoint. Both follow the same steps: copy the name into a temporary Java
 * string, call the static Java method with that string and the point's handle, wrap the result,
 * and then delete the temporary string. The class is sealed and has no public constructor, so it
 * is only used through these static calls.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Useraction {
	[global::Android.Runtime.Register ("com/prisatix/android/useraction/UserActionUtil", DoNotGenerateAcw=true)]
	public sealed partial class UserActionUtil : global::Java.Lang.Object {

		/// <summary>
		/// Used here only to resolve the static methods and the class reference; there is no public
		/// constructor that would create an instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/useraction/UserActionUtil", typeof (UserActionUtil));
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

		/// <summary>
		/// Only used to wrap an existing Java handle; being internal, it lets no outside code
		/// create or subclass instances.
		/// </summary>
		internal UserActionUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register ("createNewAutoUserAction", "(Ljava/lang/String;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/DTXAutoAction;", "")]
		public static unsafe global::Prisatix.Xamarin.Binding.Android.DTXAutoAction? CreateNewAutoUserAction (string? actionName, global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? startPoint)
		{
			IntPtr native_actionName = JNIEnv.NewString (actionName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_actionName);
				__args [1] = new JniArgumentValue (startPoint == null ? IntPtr.Zero : ((global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint) startPoint).Handle);
				// A static call on the Java class, so no instance handle is involved and it cannot
				// be overridden from managed code.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("createNewAutoUserAction.(Ljava/lang/String;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/DTXAutoAction;", __args);
				// The return type is nullable and no ! is used, so callers should be ready for a
				// null result from Java.
				return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.DTXAutoAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			// Runs even if the call throws, so the temporary Java string and the point's handle
			// are released or kept alive correctly in every case.
			JNIEnv.DeleteLocalRef (native_actionName);
			GC.KeepAlive (startPoint);
			}
		}

		/// <summary>
		/// Takes the same argument types in the same order as CreateNewAutoUserAction and returns
		/// the same type; only the Java method it calls differs.
		/// </summary>
		[global::Android.Runtime.Register ("determineAutoUserAction", "(Ljava/lang/String;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/DTXAutoAction;", "")]
		public static unsafe global::Prisatix.Xamarin.Binding.Android.DTXAutoAction? DetermineAutoUserAction (string? actionName, global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? startPoint)
		{
			IntPtr native_actionName = JNIEnv.NewString (actionName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_actionName);
				__args [1] = new JniArgumentValue (startPoint == null ? IntPtr.Zero : ((global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint) startPoint).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("determineAutoUserAction.(Ljava/lang/String;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/agent/DTXAutoAction;", __args);
				return global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.DTXAutoAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			// Same cleanup as above: the temporary name string is deleted, and startPoint stays
			// reachable until the call has returned.
			JNIEnv.DeleteLocalRef (native_actionName);
			GC.KeepAlive (startPoint);
			}
		}

	}
}
