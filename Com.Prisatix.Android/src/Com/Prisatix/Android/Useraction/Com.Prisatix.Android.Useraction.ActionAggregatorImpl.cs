/*
 * Wraps a Java object that implements IActionAggregator. Calls go both ways through JNI. Calls
 * from C# pack their arguments as JNI handles and invoke the Java method by name and signature
 * through the shared _members table. Any returned reference is wrapped back into a managed object.
 * Calls from Java reach C# only when a managed subclass overrides a method. The runtime then asks
 * the Get…Handler method named in that method's Register attribute for a delegate, and that
 * delegate's n_ method wraps the raw handles and calls the override. Every outbound call needs the
 * Java handle that the public constructor sets, so construction must finish first.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Useraction {
	/// <java-name>
	/// com/prisatix/android/useraction/ActionAggregatorImpl
	/// </java-name>
	[global::Android.Runtime.Register ("com/prisatix/android/useraction/ActionAggregatorImpl", DoNotGenerateAcw=true)]
	public partial class ActionAggregatorImpl : global::Java.Lang.Object, global::Com.Prisatix.Android.Lifecycle.IActionAggregator {
		/// <summary>
		/// Cached delegate for inbound aggregateAction calls. It stays null until the handler below
		/// first runs, and later calls reuse it.
		/// </summary>
		static Delegate? cb_aggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_;
#pragma warning disable 0169
		/// <summary>
		/// Reached by name through the Register attribute on AggregateAction rather than by direct
		/// calls. It builds the delegate over n_AggregateAction only once.
		/// </summary>
		static Delegate GetAggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_Handler ()
		{
			if (cb_aggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_ == null)
				cb_aggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_AggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_);
			return cb_aggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_;
		}

		/// <summary>
		/// Entry point when Java calls aggregateAction on a managed subclass. The first two
		/// pointers are the JNI environment and the receiver, and the remaining three are the Java
		/// arguments in signature order.
		/// </summary>
		static void n_AggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_ (IntPtr jnienv, IntPtr native__this, IntPtr native_lifecycleAction, IntPtr native_parentAction, IntPtr native_lifecycleController)
		{
			// DoNotTransfer leaves these incoming local references owned by the Java caller. The
			// wrappers only borrow them for the length of this call.
			global::Com.Prisatix.Android.Useraction.ActionAggregatorImpl __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.ActionAggregatorImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction? lifecycleAction = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction> (native_lifecycleAction, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Prisatix.Android.Useraction.IUserAction parentAction = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.IUserAction> (native_parentAction, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Prisatix.Android.Lifecycle.LifecycleController? lifecycleController = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.LifecycleController> (native_lifecycleController, JniHandleOwnership.DoNotTransfer)!;
			// Virtual dispatch lands in the managed subclass's override, which is the reason Java
			// routed the call here.
			__this.AggregateAction (lifecycleAction, parentAction, lifecycleController);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for inbound determineUserAction calls, filled lazily the same way as the
		/// one above.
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
		/// Java passes the string argument as a raw handle. It is copied into a managed string
		/// before the override sees it.
		/// </summary>
		static IntPtr n_DetermineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_lifecycleOwner, IntPtr native_userActionStartPoint)
		{
			global::Com.Prisatix.Android.Useraction.ActionAggregatorImpl __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.ActionAggregatorImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string lifecycleOwner = JNIEnv.GetString (native_lifecycleOwner, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? userActionStartPoint = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint> (native_userActionStartPoint, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives Java a fresh local reference to the object behind the
			// returned IUserAction, so the Java caller receives whatever the override chose.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.DetermineUserAction (lifecycleOwner, userActionStartPoint));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds this C# type to its Java class name. Each outbound call and each instance creation
		/// looks up its Java method through this table by name and JNI signature.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/useraction/ActionAggregatorImpl", typeof (ActionAggregatorImpl));
		/// <summary>
		/// Raw handle of the Java class itself, taken from the same peer table.
		/// </summary>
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

		/// <summary>
		/// Together with ThresholdType, this tells the runtime which Java class and C# type this
		/// binding stands for. That lets a managed subclass be told apart from the bound type
		/// itself.
		/// </summary>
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
		/// Used by the runtime to wrap a Java object that already exists. The transfer argument
		/// says whether the wrapper takes over the given reference.
		/// </summary>
		protected ActionAggregatorImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Lcom/prisatix/android/useraction/ActionNameCustomizer;)V", "")]
		public unsafe ActionAggregatorImpl (global::Com.Prisatix.Android.Useraction.IActionNameCustomizer? nameCustomizer) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists, for example when Java
			// constructs a managed subclass and activates its peer. Returning here avoids creating
			// a second Java instance.
			if (	((global::Java.Lang.Object) this).Handle != IntPtr.Zero 
			) return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null nameCustomizer is passed to the Java constructor as a Java null.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) nameCustomizer) == null ? IntPtr.Zero : ((global::Java.Lang.Object) nameCustomizer).Handle);
				const string __id = "(Lcom/prisatix/android/useraction/ActionNameCustomizer;)V";
				// Passing GetType() instead of the declared type lets a managed subclass create an
				// instance of its own Java class.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// Takes ownership of the new local reference so the peer keeps it after this
				// frame. It must be set before FinishCreateInstance, which completes construction
				// on this handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps the managed wrapper, and with it the handle passed above, alive until the
				// Java constructor has returned.
				GC.KeepAlive (nameCustomizer);
			}
		}

		/// <java-name>
		/// aggregateAction
		/// </java-name>
		[global::Android.Runtime.Register ("aggregateAction", "(Lcom/prisatix/android/lifecycle/action/LifecycleAction;Lcom/prisatix/android/useraction/UserAction;Lcom/prisatix/android/lifecycle/LifecycleController;)V", "GetAggregateAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_useraction_UserAction_Lcom_prisatix_android_lifecycle_LifecycleController_Handler")]
		public virtual unsafe void AggregateAction (global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction? lifecycleAction, global::Com.Prisatix.Android.Useraction.IUserAction? parentAction, global::Com.Prisatix.Android.Lifecycle.LifecycleController? lifecycleController)
		{
			// The name and signature must match the Java declaration exactly, or the method lookup
			// fails.
			const string __id = "aggregateAction.(Lcom/prisatix/android/lifecycle/action/LifecycleAction;Lcom/prisatix/android/useraction/UserAction;Lcom/prisatix/android/lifecycle/LifecycleController;)V";
			try {
				// Three argument slots in the Java signature's order. A null managed argument
				// becomes IntPtr.Zero, which is Java null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) lifecycleAction) == null ? IntPtr.Zero : ((global::Java.Lang.Object) lifecycleAction).Handle);
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) parentAction) == null ? IntPtr.Zero : ((global::Java.Lang.Object) parentAction).Handle);
				__args [2] = new JniArgumentValue (lifecycleController == null ? IntPtr.Zero : ((global::Java.Lang.Object) lifecycleController).Handle);
				// For a managed subclass, the peer table calls this class's Java implementation
				// non-virtually. A base call from a C# override therefore reaches Java instead of
				// looping back into the override.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Each argument is kept alive until the Java call returns, so its handle cannot be
				// released mid-call.
				GC.KeepAlive (lifecycleAction);
				GC.KeepAlive (parentAction);
				GC.KeepAlive (lifecycleController);
			}
		}

		/// <java-name>
		/// determineUserAction
		/// </java-name>
		[global::Android.Runtime.Register ("determineUserAction", "(Ljava/lang/String;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/useraction/UserAction;", "GetDetermineUserAction_Ljava_lang_String_Lcom_prisatix_android_agent_measurement_MeasurementPoint_Handler")]
		public virtual unsafe global::Com.Prisatix.Android.Useraction.IUserAction? DetermineUserAction (string lifecycleOwner, global::Com.Prisatix.Android.Agent.Measurement.MeasurementPoint? userActionStartPoint)
		{
			const string __id = "determineUserAction.(Ljava/lang/String;Lcom/prisatix/android/agent/measurement/MeasurementPoint;)Lcom/prisatix/android/useraction/UserAction;";
			// Creates a Java string as a local reference. The finally block deletes it even when
			// the call throws.
			IntPtr native_lifecycleOwner = JNIEnv.NewString (lifecycleOwner);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_lifecycleOwner);
				__args [1] = new JniArgumentValue (userActionStartPoint == null ? IntPtr.Zero : ((global::Java.Lang.Object) userActionStartPoint).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef hands the returned local reference to the wrapper, so it must
				// not be deleted here. A Java null comes back as a null IUserAction.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.IUserAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_lifecycleOwner);
				GC.KeepAlive (userActionStartPoint);
			}
		}

	}
}
