/*
 * Lets managed code call a Java generic identity format method, and lets Java call managed
 * overrides of it. At the JNI level the method's type parameter T is erased to Object. Because
 * that erased signature already matches IFormatter's object-to-object Format, the public Format
 * serves as the interface method with no extra cast step. Arguments cross as fresh local
 * references that Format deletes after the call.
 */
using System;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Agent.Events.Eventsapi.Format {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi.format']/class[@name='IdentityFormatter']"
	[global::Android.Runtime.Register ("com/prisatix/android/agent/events/eventsapi/format/IdentityFormatter", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public class IdentityFormatter : global::Java.Lang.Object, global::Com.Prisatix.Android.Agent.Events.Eventsapi.Format.IFormatter {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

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

		protected IdentityFormatter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe IdentityFormatter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Stops here when a handle already exists, as for a subclass created from Java.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef lets this wrapper take over the new object's local reference.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate cb_format_Ljava_lang_Object_;
#pragma warning disable 0169
		// Returns the delegate that the Register attribute on Format names, so Java calls reach
		// n_Format_Ljava_lang_Object_.
		static Delegate GetFormat_Ljava_lang_Object_Handler ()
		{
			if (cb_format_Ljava_lang_Object_ == null)
				cb_format_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Format_Ljava_lang_Object_);
			return cb_format_Ljava_lang_Object_;
		}

		static IntPtr n_Format_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_rawValue)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Agent.Events.Eventsapi.Format.IdentityFormatter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument may be any Java object, so it is wrapped as Java.Lang.Object without
			// casting.
			var rawValue = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_rawValue, JniHandleOwnership.DoNotTransfer);
			{
				global::Java.Lang.Object __ret = __this.Format (rawValue);
				// A null result goes back to Java as a zero handle.
				return JNIEnv.ToLocalJniHandle (__ret);
			}
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi.format']/class[@name='IdentityFormatter']/method[@name='format' and count(parameter)=1 and parameter[1][@type='T']]"
		[Register ("format", "(Ljava/lang/Object;)Ljava/lang/Object;", "GetFormat_Ljava_lang_Object_Handler")]
		public virtual unsafe global::Java.Lang.Object Format (global::Java.Lang.Object rawValue)
		{
			// Makes a new local reference for the argument, zero for null, so it must be deleted
			// after the call.
			var native_rawValue = JNIEnv.ToLocalJniHandle (rawValue);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_rawValue);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("format.(Ljava/lang/Object;)Ljava/lang/Object;", this, __args);
				// A Java null result comes back as null; otherwise the wrapper owns the returned
				// reference.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the local reference created before the call, even when the call throws.
				JNIEnv.DeleteLocalRef (native_rawValue);
				GC.KeepAlive (rawValue);
			}
		}

		// Binds the JNI name to this type for all lookups above.
		static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/events/eventsapi/format/IdentityFormatter", typeof (IdentityFormatter));
	}
}
