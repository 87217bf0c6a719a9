/*
 * Wraps a Java class whose toBeaconString method turns an AppStartSegment into a
 * java.lang.StringBuilder, so .NET code can call it and Java can reach a managed override of it.
 * Each member resolves the JNI class and method through the static _members table. Outgoing calls
 * go through ToBeaconString, which wraps the returned local reference. Incoming calls enter at
 * n_ToBeaconString through the cached delegate, and its result goes back to Java as a new local
 * handle.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Agent.Events.Lifecycle {
	/// <java-name>
	/// com/prisatix/android/agent/events/lifecycle/AppStartEventWriter
	/// </java-name>
	[global::Android.Runtime.Register ("com/prisatix/android/agent/events/lifecycle/AppStartEventWriter", DoNotGenerateAcw=true)]
	public class AppStartEventWriter : global::Java.Lang.Object {
		
		/// <summary>
		/// Holds the delegate for incoming toBeaconString calls. It is created once on first
		/// request and reused after that.
		/// </summary>
		static Delegate cb_toBeaconString_Lcom_prisatix_android_agent_events_lifecycle_AppStartSegment_;
		/// <summary>
		/// JNI class handle taken from _members; new hides the base member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lets base-class helpers resolve members against this Java class through _members.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<AppStartEventWriter>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this class's Java class and managed type from _members, which a subclass
		/// inherits unless it overrides them.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<AppStartEventWriter>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<AppStartEventWriter>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this wrapper releases
		/// javaReference when it is disposed.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<AppStartEventWriter>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		protected AppStartEventWriter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The JNI class name must match the Java class exactly, because every lookup in this file
		/// goes through this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/events/lifecycle/AppStartEventWriter", typeof (AppStartEventWriter));

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<AppStartEventWriter>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2072:Target parameter argument does not satisfy 'DynamicallyAccessedMembersAttribute' in call to target method. The parameter of method does not have matching annotations.", Justification = "(TDerived)GetUninitializedObject(Type) only runs if `(TDerived) object` cast is also trimmed away")]
		public unsafe AppStartEventWriter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the wrapper is already attached to a Java object, nothing more is allocated.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() makes a managed subclass create an instance of its own Java class, not
				// of this one.
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The wrapper takes over the local reference before the Java constructor runs on
				// it in the next step.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// The runtime finds this method through the name given in the Register attribute on
		/// ToBeaconString and registers the delegate it returns.
		/// </summary>
		static Delegate GetToBeaconString_Lcom_prisatix_android_agent_events_lifecycle_AppStartSegment_Handler ()
		{
			// The cast fixes the delegate to n_ToBeaconString's shape: environment, target, one
			// object argument, and an object result.
			if (cb_toBeaconString_Lcom_prisatix_android_agent_events_lifecycle_AppStartSegment_ == null)
				cb_toBeaconString_Lcom_prisatix_android_agent_events_lifecycle_AppStartSegment_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ToBeaconString_Lcom_prisatix_android_agent_events_lifecycle_AppStartSegment_);
			return cb_toBeaconString_Lcom_prisatix_android_agent_events_lifecycle_AppStartSegment_;
		}

		/// <summary>
		/// Entry point for Java calls. It wraps both handles without taking ownership, calls the
		/// virtual ToBeaconString so any override runs, and hands the result back.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<AppStartEventWriter>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		static IntPtr n_ToBeaconString_Lcom_prisatix_android_agent_events_lifecycle_AppStartSegment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appStartSegment)
		{
			global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartEventWriter __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartEventWriter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null segment from Java stays null; the ! does not check it.
			global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment? appStartSegment = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment> (native_appStartSegment, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.StringBuilder __ret = __this.ToBeaconString (appStartSegment!);
			// Returns a new local reference that the Java caller owns; a null result becomes a
			// zero handle.
			return JNIEnv.ToLocalJniHandle (__ret);
		}

	/// <summary>
	/// Calls the Java toBeaconString; the name-and-signature string must match the Java method, or
	/// the lookup fails.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "'GetObject<AppStartEventWriter>(handle, transfer)' will automatically find the most-derived constructor when not using MarshalType<T>.")]
		[global::Android.Runtime.Register ("toBeaconString", "(Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment;)Ljava/lang/StringBuilder;", "GetToBeaconString_Lcom_prisatix_android_agent_events_lifecycle_AppStartSegment_Handler")]
		public unsafe virtual global::Java.Lang.StringBuilder ToBeaconString (global::Com.Prisatix.Android.Agent.Events.Lifecycle.AppStartSegment? appStartSegment)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null segment is passed as a zero handle.
				__args [0] = new JniArgumentValue (appStartSegment == null ? IntPtr.Zero : ((global::Java.Lang.Object) appStartSegment).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("toBeaconString.(Lcom/prisatix/android/agent/events/lifecycle/AppStartSegment;)Ljava/lang/StringBuilder;", this, __args);
				// TransferLocalRef lets the returned wrapper own, and later free, the local
				// reference that the Java call returned.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.StringBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the segment wrapper alive until the call ends, so its handle stays valid
				// while Java uses it.
				GC.KeepAlive (appStartSegment);
			}
		}

	}
}
