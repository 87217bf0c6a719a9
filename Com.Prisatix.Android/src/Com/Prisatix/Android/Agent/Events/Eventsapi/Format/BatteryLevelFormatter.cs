/*
 * Lets managed code call a Java battery-level format method, and lets Java call managed overrides
 * of it. Calls from C# go through Format, which passes the argument's JNI handle to the Java
 * method. Calls from Java enter through n_Format_Ljava_lang_Integer_, which finds the managed
 * peers and runs the virtual Format. All lookups share the static _members table.
 */
using System;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Agent.Events.Eventsapi.Format {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi.format']/class[@name='BatteryLevelFormatter']"
	[global::Android.Runtime.Register ("com/prisatix/android/agent/events/eventsapi/format/BatteryLevelFormatter", DoNotGenerateAcw=true)]
	public class BatteryLevelFormatter : global::Java.Lang.Object, global::Com.Prisatix.Android.Agent.Events.Eventsapi.Format.IFormatter {
		/// <summary>
		/// JNI handle of the bound Java class, taken from _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning _members makes the base Java.Lang.Object resolve members against this Java
		/// class instead of its own.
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
		/// Wraps an existing Java object; transfer says whether this wrapper takes ownership of
		/// that reference.
		/// </summary>
		protected BatteryLevelFormatter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe BatteryLevelFormatter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A subclass instance created from the Java side already has a handle, so no second
			// Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle is set before the Java constructor runs, so a callback made during
			// construction can already find this managed peer.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate cb_format_Ljava_lang_Integer_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on Format; the runtime uses it to route Java calls to
		/// format into n_Format_Ljava_lang_Integer_ for managed subclasses.
		/// </summary>
		static Delegate GetFormat_Ljava_lang_Integer_Handler ()
		{
			if (cb_format_Ljava_lang_Integer_ == null)
				cb_format_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Format_Ljava_lang_Integer_);
			return cb_format_Ljava_lang_Integer_;
		}

		static IntPtr n_Format_Ljava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_batteryLevel)
		{
			// DoNotTransfer: these references belong to the Java caller, so the wrappers must not
			// free them.
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Agent.Events.Eventsapi.Format.BatteryLevelFormatter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var batteryLevel = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (native_batteryLevel, JniHandleOwnership.DoNotTransfer);
			{
				global::Java.Lang.Integer __ret = __this.Format (batteryLevel);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi.format']/class[@name='BatteryLevelFormatter']/method[@name='format' and count(parameter)=1 and parameter[1][@type='java.lang.Integer']]"
		[Register ("format", "(Ljava/lang/Integer;)Ljava/lang/Integer;", "GetFormat_Ljava_lang_Integer_Handler")]
		public virtual unsafe global::Java.Lang.Integer Format (global::Java.Lang.Integer batteryLevel)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A null argument becomes IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue ((batteryLevel == null) ? IntPtr.Zero : ((global::Java.Lang.Object) batteryLevel).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("format.(Ljava/lang/Integer;)Ljava/lang/Integer;", this, __args);
				// TransferLocalRef lets the returned wrapper own the local reference the call
				// produced.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the argument wrapper alive until the Java call ends, so its handle stays
				// valid.
				GC.KeepAlive (batteryLevel);
			}
		}

		Java.Lang.Object global::Com.Prisatix.Android.Agent.Events.Eventsapi.Format.IFormatter.Format (Java.Lang.Object p0)
		{
			// JavaCast narrows the general object to Integer for Format, then casts the Integer
			// result back to the interface's object type.
			return global::Java.Interop.JavaObjectExtensions.JavaCast<global::Java.Lang.Object> (Format (global::Java.Interop.JavaObjectExtensions.JavaCast<global::Java.Lang.Integer> (p0)));
		}

		/// <summary>
		/// Ties the JNI class name to this type; every call above resolves methods through this
		/// table.
		/// </summary>
		static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/events/eventsapi/format/BatteryLevelFormatter", typeof (BatteryLevelFormatter));
	}
}
