/*
 * Wraps a Java action-name customizer whose customize method maps one string to another. A managed
 * string is copied into a temporary Java string, passed to Java, and the result is read back as a
 * managed string. When a managed subclass overrides Customize, Java callers reach it through the
 * cached delegate and n_Customize, which converts the strings in the opposite direction.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Useraction {
	[global::Android.Runtime.Register ("com/prisatix/android/useraction/LoadingActionNameGenerator", DoNotGenerateAcw=true)]
	public partial class LoadingActionNameGenerator : global::Java.Lang.Object, global::Com.Prisatix.Android.Useraction.IActionNameCustomizer {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/useraction/LoadingActionNameGenerator", typeof (LoadingActionNameGenerator));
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

		protected LoadingActionNameGenerator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe LoadingActionNameGenerator () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o;
				// "()V" is the no-argument constructor, so null is passed in place of an argument
				// array.
				o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate cb_customize_Ljava_lang_String_;
		#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate that routes Java's customize calls to a managed override on first
		/// use, and reuses it afterwards.
		/// </summary>
		static Delegate GetCustomize_Ljava_lang_String_Handler ()
		{
			if (cb_customize_Ljava_lang_String_ == null)
				cb_customize_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Customize_Ljava_lang_String_);
			return cb_customize_Ljava_lang_String_;
		}

		static IntPtr n_Customize_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
		{
			global::Com.Prisatix.Android.Useraction.LoadingActionNameGenerator __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Useraction.LoadingActionNameGenerator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java string into a managed string without taking ownership of the JNI
			// reference; name may be null.
			string? name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
			string __ret = __this.Customize (name);
			// The managed result is turned into a new Java string handle, which is returned to the
			// Java caller.
			return JNIEnv.NewString (__ret);
		}
		#pragma warning restore 0169

		[global::Android.Runtime.Register ("customize", "(Ljava/lang/String;)Ljava/lang/String;", "GetCustomize_Ljava_lang_String_Handler")]
		public unsafe virtual string Customize (string? name)
		{
			// The temporary Java string is created before the try block, so the finally block can
			// always delete it.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("customize.(Ljava/lang/String;)Ljava/lang/String;", this, __args);
				// TransferLocalRef lets GetString release the returned local reference once it has
				// copied the text.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			// Deleting the argument's local reference after the call keeps repeated calls from
			// filling the JNI local reference table.
			JNIEnv.DeleteLocalRef (native_name);
			}
		}

	}
}
