/*
 * Lets managed code call a Java device-orientation format method that turns an Integer into a
 * string, and lets Java call managed overrides of it. Format sends the argument's handle to the
 * Java method and reads the returned Java string into a .NET string. n_Format_Ljava_lang_Integer_
 * does the reverse for calls coming from Java. The IFormatter implementation narrows its argument
 * to Integer and returns the string as a Java object.
 */
using System;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Agent.Events.Eventsapi.Format {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi.format']/class[@name='DeviceOrientationFormatter']"
	[global::Android.Runtime.Register ("com/prisatix/android/agent/events/eventsapi/format/DeviceOrientationFormatter", DoNotGenerateAcw=true)]
	public class DeviceOrientationFormatter : global::Java.Lang.Object, global::Com.Prisatix.Android.Agent.Events.Eventsapi.Format.IFormatter {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The base Java.Lang.Object uses these members for its own JNI lookups, so they must point
		/// at this class.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE0051:Remove unused private member", Justification = "Keep to make debugging easier")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type this binding
		/// covers.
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
		/// Used by the runtime when it meets an existing Java object of this class and needs a
		/// managed wrapper.
		/// </summary>
		protected DeviceOrientationFormatter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe DeviceOrientationFormatter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() lets a managed subclass have its own Java type instantiated rather
			// than this one.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java no-argument constructor on the object whose handle was just stored.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached callback delegate, created on the first handler request and reused after.
		/// </summary>
		static Delegate cb_format_Ljava_lang_Integer_;
#pragma warning disable 0169
		static Delegate GetFormat_Ljava_lang_Integer_Handler ()
		{
			if (cb_format_Ljava_lang_Integer_ == null)
				cb_format_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Format_Ljava_lang_Integer_);
			return cb_format_Ljava_lang_Integer_;
		}

		static IntPtr n_Format_Ljava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_orientationValue)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Prisatix.Android.Agent.Events.Eventsapi.Format.DeviceOrientationFormatter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var orientationValue = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (native_orientationValue, JniHandleOwnership.DoNotTransfer);
			{
				// Runs the virtual Format so a managed override supplies the answer.
				string __ret = __this.Format (orientationValue);
				// The .NET string becomes a new Java string, handed back as a local reference.
				return JNIEnv.NewString (__ret);
			}
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.events.eventsapi.format']/class[@name='DeviceOrientationFormatter']/method[@name='format' and count(parameter)=1 and parameter[1][@type='java.lang.Integer']]"
		[Register ("format", "(Ljava/lang/Integer;)Ljava/lang/String;", "GetFormat_Ljava_lang_Integer_Handler")]
		public virtual unsafe string Format (global::Java.Lang.Integer orientationValue)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((orientationValue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) orientationValue).Handle);
				// Looked up by name and JNI signature, which must match the Java method exactly.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("format.(Ljava/lang/Integer;)Ljava/lang/String;", this, __args);
				// Copies the returned Java string into a .NET string; TransferLocalRef releases
				// the local reference after reading it.
				return JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (orientationValue);
			}
		}

		Java.Lang.Object global::Com.Prisatix.Android.Agent.Events.Eventsapi.Format.IFormatter.Format (Java.Lang.Object p0)
		{
			// The orientation string is converted into a Java object so the result fits the
			// interface's return type.
			return (Java.Lang.Object) Format (global::Java.Interop.JavaObjectExtensions.JavaCast<global::Java.Lang.Integer> (p0))?.ToString ();
		}

		/// <summary>
		/// Lookup table for this class, shared by every member above.
		/// </summary>
		static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/events/eventsapi/format/DeviceOrientationFormatter", typeof (DeviceOrientationFormatter));
	}
}
