/*
 * Lets managed code notify a Java observer of a lifecycle action, and lets Java deliver such
 * actions to managed overrides. OnActivityLifecycleAction passes the action's handle to the Java
 * void method. n_OnActivityLifecycleAction_... wraps the action and runs the virtual method. The
 * public method also serves as the ILifecycleActionObserver member, and nothing is returned in
 * either direction.
 */
using System;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Agent.Events.Lifecycle {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='FinishedActionObserver']"
	[global::Android.Runtime.Register ("com/prisatix/android/agent/events/lifecycle/FinishedActionObserver", DoNotGenerateAcw=true)]
	public class FinishedActionObserver : global::Java.Lang.Object, global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleActionObserver {
		/// <summary>
		/// JNI class handle for this binding, from _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Base class lookups use this table, so they target this Java class.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE0051:Remove unused private member", Justification = "Keep to make debugging easier")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used to wrap a Java observer that already exists.
		/// </summary>
		protected FinishedActionObserver (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe FinishedActionObserver () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An object made from Java already holds a handle; returning avoids creating a second
			// one.
			if (Handle != IntPtr.Zero)
				return;

			// Creates the Java object for the runtime type, so subclasses are backed by their own
			// Java class.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor after the handle is stored, so construction callbacks find
			// this peer.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate cb_onActivityLifecycleAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_;
#pragma warning disable 0169
		/// <summary>
		/// Supplies the delegate named in the Register attribute, so Java calls reach the managed
		/// entry point below.
		/// </summary>
		static Delegate GetOnActivityLifecycleAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Handler ()
		{
			if (cb_onActivityLifecycleAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_ == null)
				cb_onActivityLifecycleAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnActivityLifecycleAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_);
			return cb_onActivityLifecycleAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_;
		}

		static void n_OnActivityLifecycleAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_ (IntPtr jnienv, IntPtr native__this, IntPtr native_action)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.FinishedActionObserver> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// References stay owned by the Java caller, so neither wrapper releases them.
			var action = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction> (native_action, JniHandleOwnership.DoNotTransfer);
			// Virtual dispatch lets a managed subclass handle the action.
			__this.OnActivityLifecycleAction (action);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='FinishedActionObserver']/method[@name='onActivityLifecycleAction' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.lifecycle.action.LifecycleAction']]"
		[Register ("onActivityLifecycleAction", "(Lcom/prisatix/android/lifecycle/action/LifecycleAction;)V", "GetOnActivityLifecycleAction_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Handler")]
		public virtual unsafe void OnActivityLifecycleAction (global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction action)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A null action is sent as IntPtr.Zero.
				__args [0] = new JniArgumentValue ((action == null) ? IntPtr.Zero : ((global::Java.Lang.Object) action).Handle);
				// Void call, found by name and signature, with no result to wrap.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onActivityLifecycleAction.(Lcom/prisatix/android/lifecycle/action/LifecycleAction;)V", this, __args);
			} finally {
				// Keeps the action wrapper alive until Java returns.
				GC.KeepAlive (action);
			}
		}

		/// <summary>
		/// JNI name and managed type for all lookups in this class.
		/// </summary>
		static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/events/lifecycle/FinishedActionObserver", typeof (FinishedActionObserver));
	}
}
