/*
 * Lets managed code call a Java factory that builds a DisplaySegment from a lifecycle action, a
 * session and an integer server id, and lets Java call managed overrides of it. CreateSegment
 * packs the two object handles and the int into a three-slot argument array and calls the Java
 * method. n_CreateSegment_... wraps the Java arguments and runs the virtual CreateSegment. The
 * ISegmentFactory implementation narrows its first argument to ILifecycleAction and forwards the
 * rest unchanged.
 */
using System;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Agent.Events.Lifecycle {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegmentFactory']"
	[global::Android.Runtime.Register ("com/prisatix/android/agent/events/lifecycle/DisplaySegmentFactory", DoNotGenerateAcw=true)]
	public class DisplaySegmentFactory : global::Java.Lang.Object, global::Com.Prisatix.Android.Lifecycle.ISegmentFactory {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Points the base class's JNI lookups at this Java class.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE0051:Remove unused private member", Justification = "Keep to make debugging easier")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Names the Java class and managed type this binding covers.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Builds a wrapper around an existing Java factory object; transfer tells whether the
		/// wrapper owns the reference.
		/// </summary>
		protected DisplaySegmentFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe DisplaySegmentFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a handle is already set, as for a subclass built from Java.
			if (Handle != IntPtr.Zero)
				return;

			// Starts a Java instance of the runtime type, so subclasses get their own Java type.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached delegate for the createSegment callback, built once on first request.
		/// </summary>
		static Delegate cb_createSegment_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_agent_data_Session_I;
#pragma warning disable 0169
		static Delegate GetCreateSegment_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_agent_data_Session_IHandler ()
		{
			if (cb_createSegment_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_agent_data_Session_I == null)
				cb_createSegment_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_agent_data_Session_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLI_L) n_CreateSegment_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_agent_data_Session_I);
			return cb_createSegment_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_agent_data_Session_I;
		}

		/// <summary>
		/// Entry point for Java calls; the int serverId arrives as a plain value and needs no
		/// wrapping.
		/// </summary>
		static IntPtr n_CreateSegment_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_agent_data_Session_I (IntPtr jnienv, IntPtr native__this, IntPtr native_action, IntPtr native_session, int serverId)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegmentFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var action = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction> (native_action, JniHandleOwnership.DoNotTransfer);
			// Session is a class type and is wrapped directly, while action is looked up as the
			// ILifecycleAction interface.
			var session = global::Java.Lang.Object.GetObject<global::Prisatix.Xamarin.Binding.Android.Data.Session> (native_session, JniHandleOwnership.DoNotTransfer);
			{
				// The virtual call lets a managed override build the segment.
				global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment __ret = __this.CreateSegment (action, session, serverId);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.lifecycle']/class[@name='DisplaySegmentFactory']/method[@name='createSegment' and count(parameter)=3 and parameter[1][@type='com.prisatix.android.lifecycle.action.LifecycleAction'] and parameter[2][@type='com.prisatix.android.agent.data.Session'] and parameter[3][@type='int']]"
		[Register ("createSegment", "(Lcom/prisatix/android/lifecycle/action/LifecycleAction;Lcom/prisatix/android/agent/data/Session;I)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment;", "GetCreateSegment_Lcom_prisatix_android_lifecycle_action_LifecycleAction_Lcom_prisatix_android_agent_data_Session_IHandler")]
		public virtual unsafe global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment CreateSegment (global::Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction action, global::Prisatix.Xamarin.Binding.Android.Data.Session session, int serverId)
		{
			try {
				var __args = stackalloc JniArgumentValue [3];
				// A null action or session becomes IntPtr.Zero, a Java null.
				__args [0] = new JniArgumentValue ((action == null) ? IntPtr.Zero : ((global::Java.Lang.Object) action).Handle);
				__args [1] = new JniArgumentValue ((session == null) ? IntPtr.Zero : session.Handle);
				// Passed by value as a Java int.
				__args [2] = new JniArgumentValue (serverId);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createSegment.(Lcom/prisatix/android/lifecycle/action/LifecycleAction;Lcom/prisatix/android/agent/data/Session;I)Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment;", this, __args);
				// Wraps the returned segment; the wrapper owns the local reference, and a Java
				// null gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both object arguments stay alive until the Java call returns, keeping their
				// handles valid.
				GC.KeepAlive (action);
				GC.KeepAlive (session);
			}
		}

		Java.Lang.Object global::Com.Prisatix.Android.Lifecycle.ISegmentFactory.CreateSegment (Java.Lang.Object p0, global::Prisatix.Xamarin.Binding.Android.Data.Session p1, int p2)
		{
			// Casts the general first argument to ILifecycleAction before the call, and the
			// DisplaySegment result back to Java.Lang.Object for the interface.
			return global::Java.Interop.JavaObjectExtensions.JavaCast<global::Java.Lang.Object> (CreateSegment (global::Java.Interop.JavaObjectExtensions.JavaCast<Com.Prisatix.Android.Lifecycle.Action.ILifecycleAction> (p0), p1, p2));
		}

		/// <summary>
		/// Table of this class's JNI members, used by every call above.
		/// </summary>
		static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/events/lifecycle/DisplaySegmentFactory", typeof (DisplaySegmentFactory));
	}
}
