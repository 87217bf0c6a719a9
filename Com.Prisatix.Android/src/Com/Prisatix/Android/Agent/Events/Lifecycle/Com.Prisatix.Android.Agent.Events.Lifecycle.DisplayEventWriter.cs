/*
 * Exposes the Java toBeaconString method to .NET, which turns a display segment into a Java
 * StringBuilder. Managed calls go through ToBeaconString, which passes the segment handle to Java.
 * Java calls on a managed subclass come back through the registered handler and n_ToBeaconString
 * into the same virtual method. Every member resolves the Java class and method through the static
 * _members table.
 */
using System;
using System.IO.Compression;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Agent.Events.Lifecycle {
	/// <java-name>com/prisatix/android/agent/events/lifecycle/DisplayEventWriter</java-name>
	[global::Android.Runtime.Register ("com/prisatix/android/agent/events/lifecycle/DisplayEventWriter", DoNotGenerateAcw=true)]
	public class DisplayEventWriter : global::Java.Lang.Object {

		/// <summary>
		/// Lookup table for the Java class and its method IDs; the name string must match the Java
		/// class or every call below fails.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/events/lifecycle/DisplayEventWriter", typeof (DisplayEventWriter));

		/// <summary>
		/// JNI handle of the Java class, hiding the inherited value so callers in this assembly get
		/// this class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Required to satisfy the Xamarin.Android Designer.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Required to satisfy the Xamarin.Android Designer.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// With ThresholdType, tells the Java.Lang.Object base which Java class and managed
			// type this wrapper represents when it resolves calls.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Required to satisfy the Xamarin.Android Designer.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether the incoming reference now belongs
		/// to this wrapper.
		/// </summary>
		protected DisplayEventWriter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe DisplayEventWriter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java peer exists, so no second Java object is
			// created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// The runtime type lets a managed subclass get its own Java class; ownership of the
			// local reference passes to the wrapper before the Java constructor runs in
			// FinishCreateInstance.
			global::Java.Interop.JniObjectReference __o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Callback delegate for Java-side calls, built on first use and then reused.
		/// </summary>
		static Delegate cb_toBeaconString_Lcom_prisatix_android_agent_events_lifecycle_DisplaySegment_;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on ToBeaconString, so the runtime uses it to wire a
		/// managed override into the Java method.
		/// </summary>
		static Delegate GetToBeaconString_Lcom_prisatix_android_agent_events_lifecycle_DisplaySegment_Handler ()
		{
			if (cb_toBeaconString_Lcom_prisatix_android_agent_events_lifecycle_DisplaySegment_ == null)
				cb_toBeaconString_Lcom_prisatix_android_agent_events_lifecycle_DisplaySegment_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ToBeaconString_Lcom_prisatix_android_agent_events_lifecycle_DisplaySegment_);
			return cb_toBeaconString_Lcom_prisatix_android_agent_events_lifecycle_DisplaySegment_;
		}

		/// <summary>
		/// Wraps the Java-owned handles without taking them over, calls the virtual method and
		/// returns the builder as a fresh local reference.
		/// </summary>
		static IntPtr n_ToBeaconString_Lcom_prisatix_android_agent_events_lifecycle_DisplaySegment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_displaySegment)
		{
			global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplayEventWriter __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplayEventWriter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment? displaySegment = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment> (native_displaySegment, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.StringBuilder? __ret = __this.ToBeaconString (displaySegment);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("toBeaconString", "(Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment;)Ljava/lang/StringBuilder;", "GetToBeaconString_Lcom_prisatix_android_agent_events_lifecycle_DisplaySegment_Handler")]
		public virtual unsafe global::Java.Lang.StringBuilder? ToBeaconString (global::Com.Prisatix.Android.Agent.Events.Lifecycle.DisplaySegment? displaySegment)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null segment is sent to Java as a zero handle.
				__args [0] = new JniArgumentValue ((displaySegment == null) ? IntPtr.Zero : ((global::Java.Lang.Object) displaySegment).Handle);
				// The descriptor must match the Java signature exactly, or the method lookup fails
				// at call time.
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("toBeaconString.(Lcom/prisatix/android/agent/events/lifecycle/DisplaySegment;)Ljava/lang/StringBuilder;", this, __args);
				// The wrapper owns the returned local reference; a null result from Java maps to
				// null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.StringBuilder> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the segment wrapper reachable until Java returns, so its handle stays
				// valid during the call.
				global::System.GC.KeepAlive (displaySegment);
			}
		}

	}
}
