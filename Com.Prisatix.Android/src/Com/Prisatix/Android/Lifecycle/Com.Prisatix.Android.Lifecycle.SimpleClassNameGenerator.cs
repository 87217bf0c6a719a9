/*
 * Managed wrapper for a Java name customizer that maps one string name to another through its Java
 * customize method. C# callers use Customize, which copies the name into a Java string, calls Java
 * and copies the result back. Java callers reach a managed subclass override through n_Customize.
 * Construction and the method call both look their targets up in the shared _members table.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Prisatix.Android.Lifecycle {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.lifecycle']/class[@name='SimpleClassNameGenerator']"
	[global::Android.Runtime.Register ("com/prisatix/android/lifecycle/SimpleClassNameGenerator", DoNotGenerateAcw=true)]
	public class SimpleClassNameGenerator : global::Java.Lang.Object, global::Com.Prisatix.Android.Useraction.IActionNameCustomizer {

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

		protected SimpleClassNameGenerator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Class and method-ID cache for this Java class, shared by the constructor and Customize.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/lifecycle/SimpleClassNameGenerator", typeof (SimpleClassNameGenerator));
		static Delegate? cb_customize_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Built on first request and reused; it is named in Customize's Register attribute, so it
		/// is used when native methods are registered for a managed subclass.
		/// </summary>
		static Delegate GetCustomize_Ljava_lang_String_Handler ()
		{
			if (cb_customize_Ljava_lang_String_ == null)
				cb_customize_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Customize_Ljava_lang_String_);
			return cb_customize_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed path: the incoming Java string is copied into a managed string, and the
		/// managed result goes back as a new local Java string, which JNI frees once the native
		/// call returns.
		/// </summary>
		static IntPtr n_Customize_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
		{
			global::Com.Prisatix.Android.Lifecycle.SimpleClassNameGenerator __this = global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.SimpleClassNameGenerator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? name = global::Android.Runtime.JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Customize (name));
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.lifecycle']/class[@name='SimpleClassNameGenerator']/constructor[@name='SimpleClassNameGenerator' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SimpleClassNameGenerator () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Already bound when Java created the instance, so no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;


			// The Java constructor takes no parameters, so null stands in for the argument array
			// in both creation steps.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);

		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.lifecycle']/class[@name='SimpleClassNameGenerator']/method[@name='customize' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("customize", "(Ljava/lang/String;)Ljava/lang/String;", "GetCustomize_Ljava_lang_String_Handler")]
		public virtual unsafe string Customize (string name)
		{
			// Creates a local Java string for the argument; the finally block deletes it whether
			// or not the call throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("customize.(Ljava/lang/String;)Ljava/lang/String;", this, __args);
				// TransferLocalRef lets GetString free the returned local reference after copying
				// its characters into a managed string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

	}
}
